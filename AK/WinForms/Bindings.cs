using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AK.WinForms.Utility.Bindings
{
    /// <summary>
    /// Pairs each control of an edit form with the name of the property of T that it shows.
    /// </summary>
    public abstract class BindingsHolder<T>
    {
        private readonly Hashtable _bindings = new Hashtable();

        public Hashtable Bindings
        {
            get { return _bindings; }
        }

        public abstract void IniBindings();

        /// <summary>
        /// The control property that holds the value: Text for text boxes, SelectedValue for list
        /// controls, and for other types what GetCtlPropNameLocalType gives.
        /// </summary>
        public string GetCtlPropName(object control)
        {
            if (control is TextBoxBase)
                return "Text";
            if (control is ListControl)
                return "SelectedValue";
            return GetCtlPropNameLocalType(control.GetType().Name);
        }

        protected virtual string GetCtlPropNameLocalType(string typeName)
        {
            throw new NotSupportedException(typeName);
        }
    }

    /// <summary>
    /// Shows the object in the bound controls and writes every change of a control back into the
    /// object; Save checks the object and lists what is wrong in Errs.
    /// </summary>
    public abstract class ControllerObj<T>
    {
        private readonly BindingsHolder<T> _bindingsHolder;
        protected readonly Hashtable _bindings;
        protected T _obj;

        protected ControllerObj(BindingsHolder<T> bindings, T obj)
        {
            Errs = new List<string>();
            _bindingsHolder = bindings;
            _obj = obj;
            bindings.IniBindings();
            _bindings = bindings.Bindings;
            foreach (DictionaryEntry item in _bindings)
                GetCtlProp(item.Key).SetValue(item.Key, typeof(T).GetProperty((string)item.Value).GetValue(_obj, null), null);
            AddHandlers();
        }

        public List<string> Errs { get; private set; }

        protected virtual void AddHandlers()
        {
            foreach (DictionaryEntry item in _bindings)
                AddOneHandler(item.Key);
        }

        protected void AddOneHandler(object control)
        {
            var listControl = control as ListControl;
            if (listControl != null)
                listControl.SelectedValueChanged += TextChanged;
            else
                ((Control)control).TextChanged += TextChanged;
        }

        protected void TextChanged(object sender, EventArgs e)
        {
            var objProp = typeof(T).GetProperty((string)_bindings[sender]);
            var value = GetCtlProp(sender).GetValue(sender, null);
            objProp.SetValue(_obj, value == null ? null : Convert.ChangeType(value, objProp.PropertyType), null);
        }

        public virtual bool Save()
        {
            return Errs.Count == 0;
        }

        private System.Reflection.PropertyInfo GetCtlProp(object control)
        {
            return control.GetType().GetProperty(_bindingsHolder.GetCtlPropName(control));
        }
    }
}
