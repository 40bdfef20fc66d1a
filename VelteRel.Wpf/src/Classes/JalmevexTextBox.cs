/*
 * A DevExpress ButtonEdit used as a text box. When it loads with a numeric mask and is editable,
 * it gains a search button and a double-click handler; both open the NumPad dialog and copy its
 * result into Text. On each edit-value change, text longer than MaxLength is trimmed. Focus and
 * edit events show the clear button only for non-empty text without a numeric mask.
 */
using VelteRel.Wpf.KeyBoard;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace VelteRel.Wpf.Classes
{
    public class JalmevexTextBox : ButtonEdit
    {
        /// <summary>
        /// Set after the numeric handlers are attached, so repeated Loaded events do not add a
        /// second button or a second double-click handler.
        /// </summary>
        bool dahaonceyuklendimi;
        MaskType mymasktip;
        public JalmevexTextBox()
        {

            this.AllowDefaultButton = false;
            this.GotFocus += JalmevexTextBox_GotFocus;
            this.LostFocus += JalmevexTextBox_LostFocus;
            this.EditValueChanged += JalmevexTextBox_EditValueChanged;
            this.Loaded += JalmevexTextBox_Loaded;
        }

        void JalmevexTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            // The mask type is copied from MaskType on every Loaded, overwriting any value set
            // through JalmevexMaskType before that.
            JalmevexMaskType = this.MaskType;
            if (JalmevexMaskType == MaskType.Numeric && !this.IsReadOnly && !dahaonceyuklendimi)
            {
                this.MouseDoubleClick += JalmevexTextBox_MouseDoubleClick;
                ButtonInfo btn = new ButtonInfo();
                btn.GlyphKind = GlyphKind.Search;
                btn.Click += Btn_Click;
                this.Buttons.Add(btn);
                dahaonceyuklendimi = true;
            }
        }

        /// <summary>
        /// Holds the mask type that the clear-button checks read, refreshed from MaskType on each
        /// Loaded.
        /// </summary>
        public MaskType JalmevexMaskType
        {
            get
            {
                return mymasktip;
            }
            set
            {
                mymasktip = value;
            }
        }
        //Jalmevex Numpad için
        //Numerik DeğerleriText kutusuna Double Click İle Yazdırma
        void JalmevexTextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

            // NumPad gets this box as its target. A confirmed dialog with a null Result writes
            // "0", and a cancelled dialog leaves Text unchanged.
            VelteRel.Wpf.KeyBoard.NumPad Klavye = new NumPad(null, this);
            if (Klavye.ShowDialog() == true)
            {
                if (Klavye.Result == null)
                {
                    this.Text = "0";
                }
                else
                {
                    this.Text = Klavye.Result;
                }
            }

        }

        void Btn_Click(object sender, RoutedEventArgs e)
        {
            // Same steps as the double-click path: a confirmed null Result writes "0", and a
            // cancel keeps the current text.
            VelteRel.Wpf.KeyBoard.NumPad Klavye = new NumPad(null, this);
            if (Klavye.ShowDialog() == true)
            {
                if (Klavye.Result == null)
                {
                    this.Text = "0";
                }
                else
                {
                    this.Text = Klavye.Result;
                }
            }

        }


        void JalmevexTextBox_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // A MaxLength of zero is treated as no limit, so the trim is skipped.
            if (this.MaxLength > 0)
            {
                if (this.Text?.Length > this.MaxLength)//MaxLength Verilmiş İse ve Text Uzunluğu Belirlenen Değerden Büyük İse Text In Son Değerini Sil Böylece Metni Text kutusunun Alabileceği Boyuta Getir
                {
                    this.Text = this.Text.Remove(this.Text.Length - 1);
                }
            }

            // The clear button shows in the edit box only for non-empty text without a numeric
            // mask, so numeric boxes never show it.
            if (Text != "" && !(JalmevexMaskType == MaskType.Numeric))
            {
                NullValueButtonPlacement = EditorPlacement.EditBox;
            }
            else
            {
                NullValueButtonPlacement = EditorPlacement.None;
            }
        }
        void JalmevexTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Hides the clear button whenever focus leaves, so it shows only on the focused box.
            NullValueButtonPlacement = EditorPlacement.None;
        }

        void JalmevexTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Same check as on edit-value change, so the clear button comes back when focus
            // returns to a box that already has text.
            if (Text != "" && !(JalmevexMaskType == MaskType.Numeric))
            {
                NullValueButtonPlacement = EditorPlacement.EditBox;
            }
            else
            {
                NullValueButtonPlacement = EditorPlacement.None;
            }

        }


    }
}
