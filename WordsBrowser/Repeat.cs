/*
 * Models a repeat entry built from a DictWordLink. Constructors copy every public instance
 * property whose name both types share, except Date and ObjectState, and then set Date themselves.
 */
using System;
using System.Reflection;
using AK.Data;
using System.ComponentModel;
using System.Linq;

namespace WordsBrowser
{
    /// <summary>
    /// Повторяемое слово
    /// </summary>
    public class Repeat : Entity
    {
        public Repeat()
        {
        }

        /// <summary>
        /// Without a date argument, Date is set to DateTime.MinValue.
        /// </summary>
        public Repeat(DictWordLink dwl)
        {
            SetPropertiesByObject(dwl);

            this.Date = DateTime.MinValue;
        }

        public Repeat(DictWordLink dwl, DateTime date)
        {
            SetPropertiesByObject(dwl);

            this.Date = date;
        }

        /// <summary>
        /// Устанавливает свойства по обьекту DictWordLink
        /// </summary>
        private void SetPropertiesByObject(DictWordLink dwl)
        {
            // Date is excluded because each constructor assigns it afterwards, and ObjectState is
            // left out of the copy entirely.
            var repProps = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                                                    .Where(pi => pi.Name != "Date" && pi.Name != "ObjectState")
                                                    .ToDictionary(pi => pi.Name, pi => pi);

            var dwlProps = TypeDescriptor.GetProperties(dwl);

            foreach (PropertyDescriptor pd in dwlProps)
            {
                // Properties that dwl has but Repeat lacks are skipped. Values are set as read, so
                // a name match with a different type makes SetValue throw.
                if (repProps.ContainsKey(pd.Name))
                {
                    var value = pd.GetValue(dwl);
                    var prop = repProps[pd.Name];
                    prop.SetValue(this, value, null);
                }
            }
        }


        public DateTime StartDate { get; set; }
        public long Id { get; set; }
        public DateTime Date { get; set; }
        public SpacedReps SR { get; set; }
    }
}
