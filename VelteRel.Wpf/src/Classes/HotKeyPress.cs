using DevExpress.Xpf.Core;
using System.Collections.Generic;
using System.Windows.Input;

namespace VelteRel.Wpf.Classes
{
    /// <summary>
    /// Turns Escape, F1 to F12 and Delete into public events. The bindings must be added to an
    /// element's CommandBindings, and the keys only work while focus is inside that element.
    /// </summary>
    public class HotKeyPress
    {
        /// <summary>
        /// Returns 14 bindings: Escape, F1 to F12, then Delete. Every handler raises this
        /// instance's event with this instance as sender, so subscribers never get the focused
        /// element as sender.
        /// </summary>
        public List<CommandBinding> HotKeyPressList()
        {
            // New commands are made on every call, so bindings from two calls never share a
            // command, and each set raises the events of its own instance only.
            RoutedCommand Escape = new RoutedCommand();
            Escape.InputGestures.Add(new KeyGesture(Key.Escape, ModifierKeys.None));

            RoutedCommand F1 = new RoutedCommand();
            F1.InputGestures.Add(new KeyGesture(Key.F1, ModifierKeys.None));

            RoutedCommand F2 = new RoutedCommand();
            F2.InputGestures.Add(new KeyGesture(Key.F2, ModifierKeys.None));

            RoutedCommand F3 = new RoutedCommand();
            F3.InputGestures.Add(new KeyGesture(Key.F3, ModifierKeys.None));

            RoutedCommand F4 = new RoutedCommand();
            F4.InputGestures.Add(new KeyGesture(Key.F4, ModifierKeys.None));

            RoutedCommand F5 = new RoutedCommand();
            F5.InputGestures.Add(new KeyGesture(Key.F5, ModifierKeys.None));

            RoutedCommand F6 = new RoutedCommand();
            F6.InputGestures.Add(new KeyGesture(Key.F6, ModifierKeys.None));

            RoutedCommand F7 = new RoutedCommand();
            F7.InputGestures.Add(new KeyGesture(Key.F7, ModifierKeys.None));

            RoutedCommand F8 = new RoutedCommand();
            F8.InputGestures.Add(new KeyGesture(Key.F8, ModifierKeys.None));

            RoutedCommand F9 = new RoutedCommand();
            F9.InputGestures.Add(new KeyGesture(Key.F9, ModifierKeys.None));

            RoutedCommand F10 = new RoutedCommand();
            F10.InputGestures.Add(new KeyGesture(Key.F10, ModifierKeys.None));

            RoutedCommand F11 = new RoutedCommand();
            F11.InputGestures.Add(new KeyGesture(Key.F11, ModifierKeys.None));

            RoutedCommand F12 = new RoutedCommand();
            F12.InputGestures.Add(new KeyGesture(Key.F12, ModifierKeys.None));

            RoutedCommand delete = new RoutedCommand();
            delete.InputGestures.Add(new KeyGesture(Key.Delete, ModifierKeys.None));
            List<CommandBinding> CommandBindingList = new List<CommandBinding>();
            CommandBindingList.Add(new CommandBinding(Escape, Key_ESC_Press));
            CommandBindingList.Add(new CommandBinding(F1, Key_F1_Press));
            CommandBindingList.Add(new CommandBinding(F2, Key_F2_Press));
            CommandBindingList.Add(new CommandBinding(F3, Key_F3_Press));
            CommandBindingList.Add(new CommandBinding(F4, Key_F4_Press));
            CommandBindingList.Add(new CommandBinding(F5, Key_F5_Press));
            CommandBindingList.Add(new CommandBinding(F6, Key_F6_Press));
            CommandBindingList.Add(new CommandBinding(F7, Key_F7_Press));
            CommandBindingList.Add(new CommandBinding(F8, Key_F8_Press));
            CommandBindingList.Add(new CommandBinding(F9, Key_F9_Press));
            CommandBindingList.Add(new CommandBinding(F10, Key_F10_Press));
            CommandBindingList.Add(new CommandBinding(F11, Key_F11_Press));
            CommandBindingList.Add(new CommandBinding(F12, Key_F12_Press));
            CommandBindingList.Add(new CommandBinding(delete, Key_Delete_Press));

            return CommandBindingList;
        }

        //Delete tuşu Press Eventi
        void Key_Delete_Press(object sender, ExecutedRoutedEventArgs e)
        {
            // A key that has no subscriber does nothing, and the command is still treated as
            // executed.
            if (Delete_Press != null)
            {
                Delete_Press(this, e);
            }
        }
        //F1 Tuşu Press Eventi
        void Key_F1_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (F1_Press != null)
            {
                F1_Press(this, e);
            }
        }

        //F2 Tuşu Press Eventi
        void Key_F2_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (F2_Press != null)
            {
                F2_Press(this, e);
            }
        }
        //F3 Tuşu Press Eventi
        void Key_F3_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (F3_Press != null)
            {
                F3_Press(this, e);
            }
        }
        //F4 Tuşu Press Eventi
        void Key_F4_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (F4_Press != null)
            {
                F4_Press(this, e);
            }
        }
        //F5 Tuşu Press Eventi
        void Key_F5_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (F5_Press != null)
            {
                F5_Press(this, e);
            }
        }
        //F6 Tuşu Press Eventi
        void Key_F6_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (F6_Press != null)
            {
                F6_Press(this, e);
            }
        }
        //F7 Tuşu Press Eventi
        void Key_F7_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (F7_Press != null)
            {
                F7_Press(this, e);
            }
        }
        //F8 Tuşu Press Eventi
        void Key_F8_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (F8_Press != null)
            {
                F8_Press(this, e);
            }
        }
        //F9 Tuşu Press Eventi
        void Key_F9_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (F9_Press != null)
            {
                F9_Press(this, e);
            }
        }
        //F10 Tuşu Press Eventi
        void Key_F10_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (F10_Press != null)
            {
                F10_Press(this, e);
            }
        }
        //F11 Tuşu Press Eventi
        void Key_F11_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (F11_Press != null)
            {
                F11_Press(this, e);
            }
        }
        //F12 Tuşu Press Eventi
        void Key_F12_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (F12_Press != null)
            {
                F12_Press(this, e);
            }
        }
        //ESC Tuşu Press Eventi
        void Key_ESC_Press(object sender, ExecutedRoutedEventArgs e)
        {
            // The cast succeeds only when the bindings belong to a JalmevexPopup. Any other owner
            // throws, the exception is swallowed, and Escape then only raises ESC_Press.
            try
            {
                JalmevexPopup Popup = (JalmevexPopup)sender;
                Popup.Close();
            }
            catch
            {

            }
            // This runs after Close, so ESC_Press subscribers of a popup run once its window is
            // already closed.
            if (ESC_Press != null)
            {
                ESC_Press(this, e);
            }
        }

        //ESC TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler ESC_Press;

        //F1 TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler F1_Press;

        //F2 TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler F2_Press;

        //F3 TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler F3_Press;

        //F4 TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler F4_Press;

        //F5 TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler F5_Press;

        //F6 TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler F6_Press;

        //F7 TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler F7_Press;

        //F8 TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler F8_Press;

        //F9 TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler F9_Press;

        //F10 TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler F10_Press;

        //F11 TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler F11_Press;

        //F12 TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler F12_Press;

        //Delete TUŞUNA BASILDIĞINDA ÇALIŞACAK EVENT
        public event ExecutedRoutedEventHandler Delete_Press;
    }
}
