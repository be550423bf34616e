/*
 * Shows three rating buttons and lets the host pick or change a word's spaced-repetition state.
 * Every button's Click runs btnHard_Click, which maps the button's Tag to a SpacedReps value,
 * passes it to RepeatAction and then raises AfterSpacedRepsChanged. The button for the current
 * state is disabled and the other two are enabled. The host can set the state without a click
 * through SR or PrepareForVisible, and can query the state's colour with GetStateColor.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AK.WinForms.Messages;

namespace WordsBrowser
{
    public partial class ucRepeatManage : UserControl
    {
        /// <summary>
        /// The current state. It is written by a button click, by the SR setter and by
        /// PrepareForVisible.
        /// </summary>
        SpacedReps _sr;

        // ReSharper disable once InconsistentNaming
        public event EventHandler AfterSpacedRepsChanged;

        public ucRepeatManage()
        {
            InitializeComponent();
        }

        private void ucRepeatManage_Load(object sender, EventArgs e)
        {
            // ButtonsFont is read only here, at Load, so it must be set before the control loads.
            // When it is null, the buttons use the control's own Font.
            btnHard.Font = ButtonsFont ?? Font;
            btnGood.Font = ButtonsFont ?? Font;
            btnEasy.Font = ButtonsFont ?? Font;
        }

        /// <summary>
        /// Tag "1" is matched to the SpacedReps value whose numeric value is 1. When no Tag matches
        /// sr, no button is disabled and all three are enabled.
        /// </summary>
        public void PrepareForVisible(SpacedReps sr)
        {
            var btnNotVisible = Controls.OfType<Button>().Where(b => Convert.ToInt16(b.Tag) == (short)sr).FirstOrDefault();

            if (btnNotVisible != null)
            {
                btnNotVisible.Enabled = false;
            }

            // make all visible
            foreach (var b in Controls.OfType<Button>().Where(b => !b.Equals(btnNotVisible)))
            {
                b.Enabled = true;
                b.Visible = true;
            }

            if (_sr != sr)
            {
                _sr = sr;
            }
        }

        /// <summary>
        /// before spaced reps will changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHard_Click(object sender, EventArgs e)
        {
            // This throws before the try block, so the message box does not catch it. A click with
            // no subscriber of either kind reaches the caller.
            if (RepeatAction == null && AfterSpacedRepsChanged == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                // _sr is set before RepeatAction runs. If RepeatAction throws, the new state is
                // kept, but the buttons are not updated and no event is raised.
                _sr = (SpacedReps)Convert.ToInt16(((Button)sender).Tag);

                if (RepeatAction != null)
                {
                    RepeatAction(_sr);
                }

                // make all visible
                foreach (var b in Controls.OfType<Button>())
                {
                    b.Visible = true;
                    b.Enabled = true;
                }

                // disable selected and set some properties
                Controls.OfType<Button>().Where(b => b == (Button)sender).FirstOrDefault().Enabled = false;

                // With the designer widths this gives 73 + 66 + 66 + 1 = 206, which is the
                // control's designed width.
                Width = Controls.OfType<Button>().Select(b => b.Width).Sum() + 1;

                OnAfterSpacedRepsChanged(EventArgs.Empty);
            }
            catch (Exception ex)
            {
                MsgBoxHelper.MsgErr(ex);
            }
        }

        protected virtual void OnAfterSpacedRepsChanged(EventArgs e)
        {
            if (AfterSpacedRepsChanged != null)
                AfterSpacedRepsChanged(this, e);
        }

        /// <summary>
        /// Each state's colour is taken from its button's ForeColor: red, green and goldenrod in
        /// the designer. Any other value throws.
        /// </summary>
        public Color GetStateColor(SpacedReps sr)
        {
            switch (sr)
            {
                case SpacedReps.Hard:
                    return btnHard.ForeColor;
                case SpacedReps.Good:
                    return btnGood.ForeColor;
                case SpacedReps.Easy:
                    return btnEasy.ForeColor;
                default:
                    throw new NotImplementedException();
            }
        }

        #region Properties

        /// <summary>
        /// set value (repeat state)
        /// </summary>
        public SpacedReps SR
        {
            get { return _sr; }
            set
            {
                _sr = value;
                // PrepareForVisible stores the value in _sr again and refreshes which buttons are
                // enabled.
                PrepareForVisible(_sr);
            }
        }

        /// <summary>
        /// repeat action
        /// </summary>
        public Action<SpacedReps> RepeatAction { get; set; }

        public Font ButtonsFont { get; set; }

        #endregion

    }
}
