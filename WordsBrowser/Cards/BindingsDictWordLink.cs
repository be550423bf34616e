/*
 * Declares which card-form control feeds each DictWordLinkCard property. The controls come from
 * the IDictWordLinkCard passed to the constructor, and each property name is taken from a lambda
 * over _probe.
 */
using System;
using AK.Utility.PropertyNameExtensions;
using AK.WinForms.Utility.Bindings;

namespace WordsBrowser.Cards
{
    public class BindingsDictWordLink : BindingsHolder<DictWordLinkCard>
    {
        IDictWordLinkCard _dwlCard;
        /// <summary>
        /// Never assigned; it only appears inside the PropertyName lambdas, as a typed way to name
        /// each property.
        /// </summary>
        DictWordLinkCard _probe;

        public BindingsDictWordLink(IDictWordLinkCard dwlCard)
        {
            _dwlCard = dwlCard;
        }

        public override void IniBindings()
        {
            Bindings.Add(_dwlCard.ucRepManager, this.PropertyName(() => _probe.SR));
            Bindings.Add(_dwlCard.txtWord, this.PropertyName(() => _probe.Word));
            Bindings.Add(_dwlCard.txtTranslationWord, this.PropertyName(() => _probe.Translate));
            Bindings.Add(_dwlCard.txtWordSentence, this.PropertyName(() => _probe.Sentence));
            Bindings.Add(_dwlCard.cmbSrcs, this.PropertyName(() => _probe.SourceId));
        }

        /// <summary>
        /// Matches by short type name. The repeat-manager control's type maps to "SR", and any
        /// other name throws NotSupportedException.
        /// </summary>
        protected override string GetCtlPropNameLocalType(string TypeName)
        {
            if (TypeName == _dwlCard.ucRepManager.GetType().Name)
            {
                return "SR";
            }

            throw new NotSupportedException(TypeName);
        }
    }
}
