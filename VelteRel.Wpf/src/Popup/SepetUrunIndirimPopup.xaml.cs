/*
 * Applies a discount or surcharge to one basket line or to a list of lines. The constructor used
 * sets Listemi, and the handlers branch on it to update SepetItem or each item in SepetItemList.
 * The user enters either an amount (txt_Fiyat) or a percentage (txt_Oran), and editing one box
 * clears the other. An amount is converted into a percentage of the line total. The decrease
 * button stores the percentage as negative and the increase button as positive, and both close the
 * popup with DialogResult true.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.UserControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Popup
{
    public partial class SepetUrunIndirimPopup : UserControl
    {
        /// <summary>
        /// True when the popup was built from a list; it decides whether SepetItem or SepetItemList
        /// is read and written, and the other one stays null.
        /// </summary>
        bool Listemi;
        #region Variables

        #endregion

        public SepetItem SepetItem { get; set; }
        public List<SepetItem> SepetItemList { get; set; }

        JalmevexPopup popup;


        /// <summary>
        /// Single-line mode: only SepetItem is set.
        /// </summary>
        public SepetUrunIndirimPopup(SepetItem _sepetitem)
        {
            InitializeComponent();
            SepetItem = _sepetitem;
            Listemi = false;
            Loaded += SepetUrunIndirimPopup_Loaded;
            txt_Oran.Focus();
            try
            {
                RoutedCommand ESC_Press = new RoutedCommand();
                ESC_Press.InputGestures.Add(new KeyGesture(Key.Escape, ModifierKeys.None));
                this.CommandBindings.Add(new CommandBinding(ESC_Press, Key_ESC_Press));
            }
            catch (Exception)
            {
            }
        }

        private void Key_ESC_Press(object sender, ExecutedRoutedEventArgs e)
        {
            btn_kapat.RaiseEvent(new RoutedEventArgs(VelteRel.Wpf.Classes.myButton.ClickEvent));
        }

        /// <summary>
        /// List mode: only SepetItemList is set, and one common percentage is later written to all
        /// its items.
        /// </summary>
        public SepetUrunIndirimPopup(List<SepetItem>  _sepetitemlist)
        {
            InitializeComponent();
            Listemi = true;
            SepetItemList = _sepetitemlist;
            Loaded += SepetUrunIndirimPopup_Loaded;
            txt_Oran.Focus();
            try
            {
                RoutedCommand ESC_Press = new RoutedCommand();
                ESC_Press.InputGestures.Add(new KeyGesture(Key.Escape, ModifierKeys.None));
                this.CommandBindings.Add(new CommandBinding(ESC_Press, Key_ESC_Press));
            }
            catch (Exception)
            {
            }

        }

        //POPUP LOADED
        private void SepetUrunIndirimPopup_Loaded(object sender, RoutedEventArgs e)
        {
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press += btn_kapat_my_Click;
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            // DialogResult false tells the opener that no discount was applied.
            popup.DialogResult = false;
            popup.Close();
        }

        private void btn_kaydet_my_Click(object sender, EventArgs e)
        {
        }

        private void Aa_Event(object sender, EventArgs e)
        {
            MessageBox.Show("1111");
        }

        private void btn_azalt_my_Click(object sender, EventArgs e)
        {
            // The amount box is checked first; the percentage box is read only when the amount box
            // fails NullorEmtyCheck. Since editing either box clears the other, normally only one
            // is filled.
            if (txt_Fiyat.EditValue.NullorEmtyCheck())
            {
                // The amount is negated so the resulting percentage is a reduction.
                decimal Fiyat = Convert.ToDecimal(txt_Fiyat.EditValue) * -1;

                if (!Listemi)
                {
                    // The comparison uses the positive entered amount, so a discount larger than
                    // the line total is refused with an alert and the popup stays open.
                    if (Convert.ToDecimal(txt_Fiyat.EditValue) > SepetItem.Tutar)
                    {
                        JalmevexMessageBox.Alert("Iskonto Tutar'ı, " + SepetItem.Tutar.ToPara() + "'dan Büyük Olamaz");
                        return;
                    }
                    else
                    {
                        // The amount becomes a percentage of Tutar: with Tutar 200 and an amount
                        // of 50, (100 / 200) * -50 = -25. A zero Tutar gives 0 instead of dividing
                        // by zero.
                        SepetItem.IskontoOrani = SepetItem.Tutar != 0 ? ((new decimal(100) / SepetItem.Tutar) * Fiyat) : 0M;
                    }
                }
                else
                {
                    // In list mode the limit and the percentage are both based on the sum of all
                    // lines' Tutar, and every line receives the same percentage: with lines of 100
                    // and 300 and an amount of 40, each gets (100 / 400) * -40 = -10.
                    decimal Total = SepetItemList.Sum(a => a.Tutar);
                    if (Convert.ToDecimal(txt_Fiyat.EditValue) > Total)
                    {
                        JalmevexMessageBox.Alert("Iskonto Tutar'ı, " + Total.ToPara() + "'dan Büyük Olamaz");
                        return;
                    }
                    else
                    {
                        decimal IskontoOran = Total != 0 ? ((new decimal(100) / Total) * Fiyat) : 0M;

                        foreach (var item in SepetItemList)
                        {
                            item.IskontoOrani = IskontoOran;
                        }
                    }
                }

                popup.DialogResult = true;
                popup.Close();

            }
            else if (txt_Oran.EditValue.NullorEmtyCheck())
            {

                if (!Listemi)
                {

                    // On the percentage path IskontoTutar is reset to 0, so no earlier fixed
                    // discount amount remains on the item; entering 10 stores -10.
                    SepetItem.IskontoTutar = 0M;
                    SepetItem.IskontoOrani = Convert.ToDecimal(txt_Oran.EditValue) * -1;
                }
                else
                {

                    foreach (var a in SepetItemList)
                    {
                        a.IskontoTutar = 0M;
                        a.IskontoOrani = Convert.ToDecimal(txt_Oran.EditValue) * -1;
                    }
                }

                popup.DialogResult = true;
                popup.Close();

            }
        }

        private void btn_arttir_my_Click(object sender, EventArgs e)
        {
            if (txt_Fiyat.EditValue.NullorEmtyCheck())
            {
                // Here the amount stays positive and is not compared with the total, giving a
                // positive percentage: Tutar 200 and an amount of 50 give 25.
                decimal Fiyat = Convert.ToDecimal(txt_Fiyat.EditValue);

                if (!Listemi)
                {
                    SepetItem.IskontoOrani = SepetItem.Tutar != 0 ? ((new decimal(100) / SepetItem.Tutar) * Fiyat) : 0M;
                }
                else
                {
                    decimal Total = SepetItemList.Sum(a => a.Tutar);

                    decimal IskontoOran = Total != 0 ? ((new decimal(100) / Total) * Fiyat) : 0M;

                    foreach (var item in SepetItemList)
                    {
                        item.IskontoOrani = IskontoOran;
                    }
                }

                popup.DialogResult = true;
                popup.Close();

            }
            else if (txt_Oran.EditValue.NullorEmtyCheck())
            {
                if (!Listemi)
                {

                    SepetItem.IskontoTutar = 0M;
                    // Entering 10 stores +10, the mirror of the decrease button.
                    SepetItem.IskontoOrani = Convert.ToDecimal(txt_Oran.EditValue);
                }
                else
                {

                    foreach (var a in SepetItemList)
                    {
                        a.IskontoTutar = 0M;
                        a.IskontoOrani = Convert.ToDecimal(txt_Oran.EditValue);
                    }
                }

                popup.DialogResult = true;
                popup.Close();
            }
        }

        private void txt_Oran_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Clearing the other box keeps the two inputs exclusive, and the button handlers rely
            // on that when they pick between amount and percentage.
            txt_Fiyat.EditValue = null;
        }

        private void txt_Fiyat_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            txt_Oran.EditValue = null;
        }
    }
}
