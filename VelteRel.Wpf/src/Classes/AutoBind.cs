/*
 * Moves values between a data object and the WPF controls under a container by matching each
 * public property to a control whose Name equals the property name. Each public method first
 * collects every Control in the container's logical tree, then acts on the control's exact runtime
 * type, so subclasses of the handled controls are ignored. ModelDoldur reads controls into a new
 * T, ControlDoldur writes a model into controls, and Temizle resets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace VelteRel.Wpf.Classes
{
    public static class AutoBind
    {

        #region UI verilerini alarak model yaratan methoddur
        /// <summary>
        /// Builds a fresh T rather than editing currentmodel: matched properties come from their
        /// controls, unmatched ones are copied from currentmodel when it is non-null, and any
        /// others keep the defaults of T's constructor.
        /// </summary>
        public static T ModelDoldur<T>(T currentmodel,object uicontrol)
        {
            // Activator needs a public parameterless constructor on T; without one this throws
            // before any control is read.
            T newsimpleclass = (T)Activator.CreateInstance(typeof(T));
            List<Control> children = GetLogicalChildCollection<Control>(uicontrol);          
            PropertyInfo[] simpleclasssProps = newsimpleclass.GetType().GetProperties();
            foreach (PropertyInfo props in simpleclasssProps)
            {
                // Find returns the first control in depth-first walk order with that Name, so a
                // later control with the same Name is never read.
                var control = children.Find(a => a.Name == props.Name);
                try
                {
                    if (control == null)
                    {
                        var currenprop = newsimpleclass.GetType().GetProperty(props.Name);
                        // The value is converted to the underlying type, so an int? property
                        // receives an int; a null value for a value-type property throws, and the
                        // catch below swallows it, leaving the default.
                        if (currentmodel != null)
                            currenprop.SetValue(newsimpleclass, Convert.ChangeType(currentmodel.GetType().GetProperty(props.Name).GetValue(currentmodel, null), Nullable.GetUnderlyingType(currenprop.PropertyType) ?? currenprop.PropertyType), null);
                    }
                }
                catch (Exception)
                {
                }
          
                if(control!=null)
                {
                    if (control.GetType() == typeof(JalmevexTextBox))
                    {
                        var currenprop = newsimpleclass.GetType().GetProperty(props.Name);
                        var t = Nullable.GetUnderlyingType(currenprop.PropertyType) ?? currenprop.PropertyType;
                        object safeValue;
                        // Decimal and Double go through the DevExpress converters after every dot
                        // is turned into a comma, e.g. "12.5" becomes "12,5".
                        if (t.Name == "Decimal")
                        {
                            safeValue = DevExpress.Xpf.Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(((JalmevexTextBox)(control)).Text.Replace("." , ","));
                        }
                        else if (t.Name == "Double")
                        {
                            safeValue = DevExpress.Xpf.Editors.Helpers.ObjectToDoubleConverter.TryConvertToDouble(((JalmevexTextBox)(control)).Text.Replace(".", ","));
                        }
                        else if (t.Name == "Int32")
                        {
                            // Null or empty text yields 0; other text goes through
                            // Convert.ChangeType, which throws for text such as "abc", and because
                            // the try above covers only the copy branch, that exception leaves the
                            // method.
                            safeValue = (((JalmevexTextBox)(control)).Text == null) ? 0 : (((JalmevexTextBox)(control)).Text == "") ? 0 : Convert.ChangeType(((JalmevexTextBox)(control)).Text, t);
                        }
                        else
                        {
                            // For string properties the text passes through unchanged, so an empty
                            // box gives "" rather than null.
                            safeValue = (((JalmevexTextBox)(control)).Text == null) ? null : Convert.ChangeType(((JalmevexTextBox)(control)).Text, t);
                        }

                        currenprop.SetValue(newsimpleclass, safeValue, null);
                    }

                    else if (control.GetType() == typeof(JalmevexComboBox))
                    {
                        var currenprop = newsimpleclass.GetType().GetProperty(props.Name);
                        var t = Nullable.GetUnderlyingType(currenprop.PropertyType) ?? currenprop.PropertyType;
                        // A null EditValue clears the property; otherwise the editor's value must
                        // be convertible by Convert.ChangeType to the property's underlying type.
                        object safeValue = (((JalmevexComboBox)(control)).EditValue == null) ? null : Convert.ChangeType(((JalmevexComboBox)(control)).EditValue, t);
                        currenprop.SetValue(newsimpleclass, safeValue, null);
                    }
                    else if (control.GetType() == typeof(JalmevexDateEdit))
                    {
                        var currenprop = newsimpleclass.GetType().GetProperty(props.Name);
                        var t = Nullable.GetUnderlyingType(currenprop.PropertyType) ?? currenprop.PropertyType;
                        object safeValue = (((JalmevexDateEdit)(control)).EditValue == null) ? null : Convert.ChangeType(((JalmevexDateEdit)(control)).EditValue, t);
                        currenprop.SetValue(newsimpleclass, safeValue, null);
                    }

                    else if (control.GetType() == typeof(MahApps.Metro.Controls.ToggleSwitch))
                    {
                        var currenprop = newsimpleclass.GetType().GetProperty(props.Name);
                        var t = Nullable.GetUnderlyingType(currenprop.PropertyType) ?? currenprop.PropertyType;
                        // An indeterminate (null) switch state is stored as false, never as null.
                        object safeValue = (((MahApps.Metro.Controls.ToggleSwitch)(control)).IsChecked == null) ?false:Convert.ChangeType(((MahApps.Metro.Controls.ToggleSwitch)(control)).IsChecked, t);
                        currenprop.SetValue(newsimpleclass, safeValue, null);
                    }


                    else if (control.GetType()== typeof(System.Windows.Controls.RichTextBox))
                    {
                        TextRange tr = new TextRange(((RichTextBox)(control)).Document.ContentStart 
                            ,((RichTextBox)(control)).Document.ContentEnd);
                        var currenprop = newsimpleclass.GetType().GetProperty(props.Name);
                        var t = Nullable.GetUnderlyingType(currenprop.PropertyType) ?? currenprop.PropertyType;
                        object safeValue = (tr.Text == null) ? "" : Convert.ChangeType(tr.Text, t);
                        currenprop.SetValue(newsimpleclass, safeValue, null);
                    }
                }
            }
            return newsimpleclass;
        }
        #endregion

        #region Model özelliklerini göndererek ekrandaki kontrolleri doldurur
        /// <summary>
        /// Pushes each property of model into the control with the same name; properties without
        /// such a control, and controls of unhandled types, are left untouched.
        /// </summary>
        public static void ControlDoldur<T>(T model, object uicontrol)
        {
            List<Control> children = GetLogicalChildCollection<Control>(uicontrol);
            PropertyInfo[] modelProps = model.GetType().GetProperties();
            foreach (PropertyInfo props in modelProps)
            {
                var control = children.Find(a => a.Name == props.Name);
                if (control != null)
                {
                    // Null model values become empty text, 0 for combo boxes, a cleared date and
                    // an unchecked switch; non-null values reach text boxes through ToString.
                    if (control.GetType() == typeof(JalmevexTextBox))
                    {
                        ((JalmevexTextBox)(control)).Text = model.GetType().GetProperty(props.Name).GetValue(model, null) == null ? "" : model.GetType().GetProperty(props.Name).GetValue(model, null).ToString();
                    }
                    else if (control.GetType() == typeof(JalmevexComboBox))
                    {
                        ((JalmevexComboBox)(control)).EditValue = model.GetType().GetProperty(props.Name).GetValue(model, null) == null ? 0 : model.GetType().GetProperty(props.Name).GetValue(model, null);
                    }
                    else if (control.GetType() == typeof(JalmevexDateEdit))
                    {
                        ((JalmevexDateEdit)(control)).EditValue = model.GetType().GetProperty(props.Name).GetValue(model, null) == null ? (DateTime?)null : model.GetType().GetProperty(props.Name).GetValue(model, null);
                    }
                    else if (control.GetType() == typeof(MahApps.Metro.Controls.ToggleSwitch))
                    {
                        ((MahApps.Metro.Controls.ToggleSwitch)(control)).IsChecked = model.GetType().GetProperty(props.Name).GetValue(model, null) == null ? false : Convert.ToBoolean( model.GetType().GetProperty(props.Name).GetValue(model, null));
                    }
                    else if (control.GetType() == typeof(System.Windows.Controls.RichTextBox))
                    {
                        // A new one-paragraph document replaces the rich text box's content, so
                        // any earlier formatting is dropped.
                        FlowDocument mcFlowDoc = new FlowDocument();
                        mcFlowDoc.Blocks.Add(new Paragraph(new Run( model.GetType().GetProperty(props.Name).GetValue(model, null) == null ? "" : model.GetType().GetProperty(props.Name).GetValue(model, null).ToString())));                      
                        ((RichTextBox)(control)).Document = mcFlowDoc;
                    }
                }

                
            }
        }
        #endregion

        #region Verilen ekrandaki kontrolleri temizler
        /// <summary>
        /// Resets every handled control in the container regardless of name; the combo box gets
        /// SelectedIndex 0, which selects its first item, and JalmevexDateEdit is not handled, so
        /// date editors keep their values.
        /// </summary>
        public static void Temizle(object uicontrol)
        {
            List<Control> children = GetLogicalChildCollection<Control>(uicontrol);
            foreach (var control in children)
            {
                if (control.GetType() == typeof(JalmevexTextBox))
                {
                    ((JalmevexTextBox)(control)).Text = "";
                }
                else if (control.GetType() == typeof(JalmevexComboBox))
                {
                    ((JalmevexComboBox)(control)).SelectedIndex = 0;
                }
                else if (control.GetType() == typeof(MahApps.Metro.Controls.ToggleSwitch))
                {
                    ((MahApps.Metro.Controls.ToggleSwitch)(control)).IsChecked = false;
                }
                else if (control.GetType() == typeof(System.Windows.Controls.RichTextBox))
                {
                    FlowDocument mcFlowDoc = new FlowDocument();
                    mcFlowDoc.Blocks.Add(new Paragraph(new Run("")));
                    ((RichTextBox)(control)).Document = mcFlowDoc;
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns every T in the logical tree below parent, in depth-first order, excluding parent
        /// itself; a parent that is not a DependencyObject is passed on as null.
        /// </summary>
        private static List<T> GetLogicalChildCollection<T>(object parent) where T : DependencyObject
        {
            List<T> logicalCollection = new List<T>();
            GetLogicalChildCollection(parent as DependencyObject, logicalCollection);
            return logicalCollection;
        }

        private static void GetLogicalChildCollection<T>(DependencyObject parent, List<T> logicalCollection) where T : DependencyObject
        {
            // Only the logical tree is walked, so elements created by control templates are not
            // collected.
            IEnumerable children = LogicalTreeHelper.GetChildren(parent);
            foreach (object child in children)
            {
                if (child is DependencyObject)
                {
                    DependencyObject depChild = child as DependencyObject;
                    if (child is T)
                    {
                        logicalCollection.Add(child as T);
                    }
                    // Recursion continues below a match too, so controls nested inside other
                    // controls are also collected.
                    GetLogicalChildCollection(depChild, logicalCollection);
                }
            }
        }
    }
}
