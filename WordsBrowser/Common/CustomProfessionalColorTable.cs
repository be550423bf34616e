/*
 * Renders tool strips flat. The color table returns one color for all three gradient stops, so the
 * background is solid. The renderer uses that table and draws no border.
 */
namespace WordsBrowser.Common
{
    class CustomProfessionalColorTable : System.Windows.Forms.ProfessionalColorTable
    {
        /// <summary>
        /// SystemColors.Control is the fallback when no color is passed.
        /// </summary>
        private System.Drawing.Color _mainColor = System.Drawing.SystemColors.Control;

        public CustomProfessionalColorTable(System.Drawing.Color mainColor)
        {
            _mainColor = mainColor;
        }

        /// <summary>
        /// Leaves the gradient properties returning SystemColors.Control.
        /// </summary>
        public CustomProfessionalColorTable()
            : base()
        {

        }

        public override System.Drawing.Color ToolStripGradientBegin
        {
            get
            {
                return _mainColor;
            }
        }

        public override System.Drawing.Color ToolStripGradientMiddle
        {
            get
            {
                return _mainColor;
            }
        }

        public override System.Drawing.Color ToolStripGradientEnd
        {
            get
            {
                return _mainColor;
            }
        }
    }


    class CustomToolStripProfessionalRenderer : System.Windows.Forms.ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Uses the base renderer's default color table, so only the border suppression differs
        /// from the standard renderer.
        /// </summary>
        public CustomToolStripProfessionalRenderer()
            : base()
        {

        }
        public CustomToolStripProfessionalRenderer(System.Drawing.Color mainColor)
            : base(new CustomProfessionalColorTable(mainColor))
        {

        }
        /// <summary>
        /// The empty override skips the base border drawing entirely.
        /// </summary>
        protected override void OnRenderToolStripBorder(System.Windows.Forms.ToolStripRenderEventArgs e)
        {
        }
    }
}
