/*
 * Control for editing a query parameter's expression string in the data source wizard. EditValue
 * holds the expression text, ParameterService supplies the available parameters, and
 * EditorLogicFunc exposes a factory that, given an IExpressionEditor, builds the editing logic
 * from those two values. Its look comes from the default style registered for this type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.DataAccess.Editors.Native;
using DevExpress.Data.ExpressionEditor;
using DevExpress.Data.Filtering;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Native.Sql;

namespace DevExpress.Xpf.DataAccess.Editors {
    public class DataSourceWizardExpressionUITypeEditor : Control {
        /// <summary>
        /// The key is private, so only this class can assign EditorLogicFunc, while callers see a
        /// read-only property.
        /// </summary>
        static readonly DependencyPropertyKey EditorLogicFuncPropertyKey;

        public static readonly DependencyProperty EditorLogicFuncProperty;

        public static readonly DependencyProperty EditValueProperty;

        public static readonly DependencyProperty ParameterServiceProperty;

        static DataSourceWizardExpressionUITypeEditor() {
            DependencyPropertyRegistrator<DataSourceWizardExpressionUITypeEditor>.New()
                .Register(d => d.EditValue, out EditValueProperty, null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                .RegisterReadOnly(d => d.EditorLogicFunc, out EditorLogicFuncPropertyKey, out EditorLogicFuncProperty, null)
                .Register(d => d.ParameterService, out ParameterServiceProperty, null)
                .OverrideDefaultStyleKey();
        }

        public DataSourceWizardExpressionUITypeEditor() {
            // The lambda reads EditValue and ParameterService only when it is invoked, so it picks
            // up later values. ParameterService must be set by then, because its Parameters are
            // read directly.
            EditorLogicFunc = editor => new QueryParameterExpressionEditorLogic(
                editor, EditValue, ParameterService.Parameters);
        }

        public Func<IExpressionEditor, ExpressionEditorLogic> EditorLogicFunc {
            get { return (Func<IExpressionEditor, ExpressionEditorLogic>)GetValue(EditorLogicFuncProperty); }
            private set { SetValue(EditorLogicFuncPropertyKey, value); }
        }

        public string EditValue {
            get { return (string)GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public IParameterService ParameterService {
            get { return (IParameterService)GetValue(ParameterServiceProperty); }
            set { SetValue(ParameterServiceProperty, value); }
        }
    }
}
