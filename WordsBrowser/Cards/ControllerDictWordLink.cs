/*
 * Hooks change notifications on the bound controls and checks the DictWordLinkCard before saving.
 * The repeat manager's AfterSpacedRepsChanged is routed to TextChanged, and every other bound
 * control goes through AddOneHandler. Save adds a message to Errs and returns false at the first
 * failed rule.
 */
using System.Collections;
using AK.WinForms.Utility.Bindings;
using AK.Utility.ReflectExtensions;

namespace WordsBrowser.Cards
{
    public class ControllerDictWordLink : ControllerObj<DictWordLinkCard>
    {
        public ControllerDictWordLink(BindingsDictWordLink bh, DictWordLinkCard tf)
            : base(bh, tf)
        {

        }

        protected override void AddHandlers()
        {
            foreach (DictionaryEntry item in _bindings)
            {
                // Compared by short type name, so any type named ucRepeatManage matches.
                if (item.Key.GetType().Name == typeof(ucRepeatManage).Name)
                {
                    item.Key.To<ucRepeatManage>().AfterSpacedRepsChanged += (s, e) => TextChanged(s, e);
                }
                else
                    AddOneHandler(item.Key);
            }
        }

        public override bool Save()
        {
            if (string.IsNullOrEmpty(_obj.Word))
            {
                Errs.Add("Слово не должно быть пустым!");
                return false;
            }

            // With SourceId 3 and both Sentence and Translate empty, saving is rejected. SourceId
            // 0 skips this rule.
            if (_obj.SourceId != 0 && string.IsNullOrEmpty(_obj.Sentence)
                    && string.IsNullOrEmpty(_obj.Translate))
            {
                Errs.Add("При заполненном источнике должен быть указан перевод или пример!");
                return false;
            }

            return true;
        }

        private void em(object s, System.EventArgs e)
        {
            TextChanged(s, e);
        }

    }
}
