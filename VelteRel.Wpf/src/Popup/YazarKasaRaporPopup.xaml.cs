/*
 * Lets the user choose and print cash register reports, talking to the device through the
 * statically imported Printer and wrapping each raw result in an FP300Service.CPResponse. Each of
 * the four print buttons walks its own group of radio buttons in a fixed if/else order, reads the
 * numbers or dates from the editors for the chosen option, and makes exactly one Printer call; if
 * no option in the chain is checked, nothing is printed. Most calls share the output target built
 * by GetPrintTarget from two checkboxes. Exceptions thrown inside each try are shown to the user
 * as an alert. Escape handling is wired only once the control is loaded into its JalmevexPopup
 * window.
 */
using VelteRel.Wpf.Classes;
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors.Helpers;
using static VelteRel.Wpf.YazarKasa.StaticPrinter;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for YazarKasaRaporPopup.xaml
    /// </summary>
    public partial class YazarKasaRaporPopup : UserControl
    {
        /// <summary>
        /// Null until Loaded runs, so the close handler depends on Loaded having happened first.
        /// </summary>
        JalmevexPopup popup;
        private FP300Service.CPResponse response = null;

        public YazarKasaRaporPopup()
        {
            InitializeComponent();
            this.Loaded += YazarKasaRaporPopup_Loaded;
        }

        private void YazarKasaRaporPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // The host window must be a JalmevexPopup or this cast throws. The hookup waits for
            // Loaded because the control has no window until then.
            popup = (JalmevexPopup)Window.GetWindow(this);
            // Pressing Escape in the host popup runs the same handler as the cancel button,
            // closing the window.
            popup.Press.ESC_Press += btn_vazgec_my_Click;
        }

        private void btn_vazgec_my_Click(object sender, EventArgs e)
        {
            popup.Close();
            return;
        }

        private void btnPrintNonFiscReport_my_Click(object sender, EventArgs e)
        {
            int target = GetPrintTarget();

            try
            {
                FP300Service.CPResponse response;
                // IsChecked is a nullable bool, so .Value throws when it is null; that exception
                // lands in the catch below and shows as an alert.
                if (rbtnXReport.IsChecked.Value)
                {
                    response = new FP300Service.CPResponse(Printer.PrintXReport(target));
                }
                else if (rbtPluRprt.IsChecked.Value)
                {
                    int first = (int)nmrPLUFirst.Value;
                    int last = (int)nmrPLULast.Value;

                    response = new FP300Service.CPResponse(Printer.PrintXPluReport(first, last, target));
                }
                else if (rbtnSystemInfoRprt.IsChecked.Value)
                {
                    response = new FP300Service.CPResponse(Printer.PrintSystemInfoReport(target));
                }
                else if (rbtnReceiptTotalReport.IsChecked.Value)
                {
                    response = new FP300Service.CPResponse(Printer.PrintReceiptTotalReport(target));
                }
            }
            catch (Exception ex)
            {
                // Any failure from reading the editors or from the Printer call ends up here,
                // prefixed with the failure text.
                JalmevexMessageBox.Alert("İŞLEM BAŞARISIZ \n" + ex.Message);
            }
        }

        /// <summary>
        /// Builds a bit mask from the two checkboxes: the first adds 1 and the second adds 2, so
        /// one, the other or both give 1, 2 or 3. When neither is checked, the value falls back to
        /// 1 rather than 0, so a report always has some target.
        /// </summary>
        int GetPrintTarget()
        {
            int ret = 0;

            if (cbxSoft.IsChecked.Value)
            {
                ret += 1;
            }
            if (cbxHard.IsChecked.Value)
            {
                ret += 2;
            }
            if (ret == 0)
            {
                ret = 1;
            }

            return ret;

        }

        private void btnPrintZReport_my_Click(object sender, EventArgs e)
        {
            int target = GetPrintTarget();
            try
            {
                FP300Service.CPResponse response;
                if (rbtnZReport.IsChecked.Value)
                {
                    // The Z and end-of-day calls take no target, so the target checkboxes do not
                    // affect them.
                    response = new FP300Service.CPResponse(Printer.PrintZReport());
                }
                else if (rbtnEndDay.IsChecked.Value)
                {
                    response = new FP300Service.CPResponse(Printer.PrintEndDayReport());
                }
                else if (rbtnFiscZZReport.IsChecked.Value)
                {
                    int first = (int)nmrFFZFirst.Value;
                    int last = (int)nmrFFZLast.Value;
                    // The detailed flag simply mirrors the checkbox and defaults to false.
                    bool detailed = false;

                    if (cbxFFZZDetailed.IsChecked.Value)
                    {
                        detailed = true;
                    }

                    response = new FP300Service.CPResponse(Printer.PrintPeriodicZZReport(first, last, target, detailed));
                }
                else if (rbtnFiscDateReport.IsChecked.Value)
                {
                    // The editor values are converted to DateTime and passed through ToSadeceTarih
                    // before being sent as the range ends.
                    DateTime first = ObjectToDateTimeConverter.TryConvertToDateTime(dtZZFirstDate.EditValue).ToSadeceTarih();
                    DateTime last = ObjectToDateTimeConverter.TryConvertToDateTime(dtZZLastDate.EditValue).ToSadeceTarih();

                    bool detailed = false;

                    if (cbxFFDateDetailed.IsChecked.Value)
                    {
                        detailed = true;
                    }

                    response = new FP300Service.CPResponse(Printer.PrintPeriodicDateReport(first, last, target, detailed));
                }
            }
            catch (Exception ex)
            {

                JalmevexMessageBox.Alert("İŞLEM BAŞARISIZ \n" + ex.Message);
            }
        }


        private void btnPrintEJSingReport_my_Click(object sender, EventArgs e)
        {
            int target = GetPrintTarget();
            try
            {
                FP300Service.CPResponse response;
                if (rbtnEJDetail.IsChecked.Value)
                {
                    response = new FP300Service.CPResponse(Printer.PrintEJDetail(target));
                }
                else if (rbtnZCopy.IsChecked.Value)
                {
                    // Sends the same Z number as both the start and the end of the range, with 0
                    // as both document numbers.
                    response = new FP300Service.CPResponse(Printer.PrintEJPeriodic((int)nmrEJZCopyZNo.Value, 0, (int)nmrEJZCopyZNo.Value, 0, target));
                }
                else if (rbtnEJDocCopyZandDocId.IsChecked.Value)
                {
                    // Start and end are the same Z number and document number pair, so the range
                    // names a single document.
                    response = new FP300Service.CPResponse(Printer.PrintEJPeriodic((int)nmrEJSingDocZNo.Value, (int)nmrEJSingDocNo.Value, (int)nmrEJSingDocZNo.Value, (int)nmrEJSingDocNo.Value, target));
                }
                else if (rbtnEJDocCopyDate.IsChecked.Value)
                {
                    DateTime dt = ObjectToDateTimeConverter.TryConvertToDateTime(dtEJSingDocDate.EditValue).ToSadeceTarih();
                    DateTime dt2 = ObjectToDateTimeConverter.TryConvertToDateTime(dtEJSingDocTime.EditValue);
                    // Takes the day from the date editor and only the hour and minute from the
                    // time editor, with zero seconds. For example, a time of 14:37:52 on day D
                    // becomes D at 14:37:00.
                    DateTime ts = new DateTime(dt.Year, dt.Month, dt.Day, dt2.Hour, dt2.Minute, 0, 0);
                    response = new FP300Service.CPResponse(Printer.PrintEJPeriodic(ts, target));
                }
            }
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert("İŞLEM BAŞARISIZ \n" + ex.Message);
            }
        }

        private void btnPrintEJPerReport_my_Click(object sender, EventArgs e)
        {
            int target = GetPrintTarget();
            FP300Service.CPResponse response;

            try
            {
            if (rbtnEJPerByNo.IsChecked.Value)
            {
                response = new FP300Service.CPResponse(Printer.PrintEJPeriodic((int)nmrEJPerFirstZ.Value, (int)nmrEJPerFirstDoc.Value, (int)nmrEJPerLastZ.Value, (int)nmrEJPerLastDoc.Value, target));
            }
            else if (rbtnEJPerByDate.IsChecked.Value)
            {
                DateTime firstDate = ObjectToDateTimeConverter.TryConvertToDateTime(dtEJPerFirstDate.EditValue);
                DateTime firstTime = ObjectToDateTimeConverter.TryConvertToDateTime(dtEJPerFirstTime.EditValue);
                // Unlike the single-document case, seconds are kept here, so 14:37:52 stays
                // 14:37:52.
                DateTime first = new DateTime(firstDate.Year, firstDate.Month, firstDate.Day, firstTime.Hour, firstTime.Minute, firstTime.Second);


                // The same two variables are reused to build the end of the range from the second
                // pair of editors.
                firstDate = ObjectToDateTimeConverter.TryConvertToDateTime(dtEJPerLastDate.EditValue);
                firstTime = ObjectToDateTimeConverter.TryConvertToDateTime(dtEJPerLastTime.EditValue);
                DateTime last = new DateTime(firstDate.Year, firstDate.Month, firstDate.Day, firstTime.Hour, firstTime.Minute, firstTime.Second);

                response = new FP300Service.CPResponse(Printer.PrintEJPeriodic(first, last, target));
            }
            else if (rbtnEJPerByDaily.IsChecked.Value)
            {
                DateTime dt = ObjectToDateTimeConverter.TryConvertToDateTime(dtDailyDate.EditValue);

                // The chosen day is spanned from 00:00:00 to 23:59:59, ignoring whatever time the
                // date editor holds. Anything after 23:59:59 on that day falls outside this range.
                DateTime first = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
                DateTime last = new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59);

                response = new FP300Service.CPResponse(Printer.PrintEJPeriodic(first, last, target));
            }
            }
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert("İŞLEM BAŞARISIZ \n" + ex.Message);
            }
        }
    }

}
