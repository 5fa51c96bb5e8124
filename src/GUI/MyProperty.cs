/*
 * Lets a PropertyGrid edit a flat list of values that are not fields of any one object.
 * MyProperties implements ICustomTypeDescriptor, so the grid asks the list itself for its
 * properties. GetProperties wraps each MyProperty row in a MyPropertyDescriptor named after the
 * row and placed under the row's Category. When the user edits a cell, the descriptor stores the
 * value in the row, passes it to the row's setter callback and then raises the value-changed
 * notification. Every other descriptor query falls back to TypeDescriptor's defaults for the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace DesktopiCalendar.GUI
{
    /// <summary>One row of a skin-editor property grid: a value and the setter that takes an edit.</summary>
    public class MyProperty
    {
        /// <summary>
        /// Receives every value given to SetValue, after Value has already been updated to it.
        /// </summary>
        private readonly Action<object> setter;

        public MyProperty(object value, Action<object> setter)
        {
            Value = value;
            this.setter = setter;
        }

        public string Category { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Outside code can change the shown value only through SetValue, which also runs the
        /// callback.
        /// </summary>
        public object Value { get; private set; }

        public void SetValue(object value)
        {
            Value = value;
            setter(value);
        }
    }

    /// <summary>The rows given to a PropertyGrid; each row shows as a property of its own name.</summary>
    public class MyProperties : List<MyProperty>, ICustomTypeDescriptor
    {
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attributes filter is ignored, so every row is returned in list order whatever
            // the grid asks for.
            PropertyDescriptor[] descriptors = new PropertyDescriptor[Count];
            for (int i = 0; i < Count; i++)
                descriptors[i] = new MyPropertyDescriptor(this[i]);
            return new PropertyDescriptorCollection(descriptors);
        }

        public PropertyDescriptorCollection GetProperties() { return GetProperties(null); }
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        /// <summary>
        /// The list owns every row's value, so the grid hands the list back as the component to
        /// GetValue and SetValue.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }

        private class MyPropertyDescriptor : PropertyDescriptor
        {
            private readonly MyProperty property;

            /// <summary>
            /// Name and attributes are fixed when the descriptor is built, which happens on each
            /// GetProperties call. A later change to a row's Name or Category shows only after the
            /// grid asks for the properties again.
            /// </summary>
            public MyPropertyDescriptor(MyProperty property) : base(property.Name, Attributes(property))
            {
                this.property = property;
            }

            // Picture rows open the image picker, which hands back the chosen path.
            private static Attribute[] Attributes(MyProperty property)
            {
                List<Attribute> list = new List<Attribute> { new CategoryAttribute(property.Category) };
                // The editor is attached only when the value is null or a string, which matches
                // the path the picker returns. A row with this name that holds any other type
                // keeps the editor its own type gives.
                if (property.Name == "图片" && (property.Value == null || property.Value is string))
                    list.Add(new EditorAttribute(typeof(ImgCustomFileNameEditor), typeof(UITypeEditor)));
                return list.ToArray();
            }

            public override Type ComponentType { get { return typeof(MyProperties); } }
            public override bool IsReadOnly { get { return false; } }
            /// <summary>
            /// A null value is typed as string so the grid still offers a text cell. Otherwise the
            /// type follows the current value, so storing a value of another type changes the row's
            /// type.
            /// </summary>
            public override Type PropertyType { get { return property.Value == null ? typeof(string) : property.Value.GetType(); } }
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return property.Value; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }

            public override void SetValue(object component, object value)
            {
                // The row is updated first, and only then are listeners such as the grid told that
                // the value changed.
                property.SetValue(value);
                OnValueChanged(component, EventArgs.Empty);
            }
        }
    }
}
