/*
 * A DevExpress date editor whose IsSonGun setter stores the flag and at once puts a date from the
 * current month into EditValue.
 */
using DevExpress.Xpf.Editors;
using System;

namespace VelteRel.Wpf.Classes
{
    public class JalmevexDateEdit:DateEdit
    {
        bool? issongun;
        private DateTime AyinIlkGunu()
        {
            DateTime Sonuc =new DateTime(DateTime.Now.Year, DateTime.Now.Month,1);
            return Sonuc;
        }
        /// <summary>
        /// Gets the last day by moving to the first of the next month and stepping back one day.
        /// For a 30-day month, first day plus one month minus one day gives the 30th, and the same
        /// steps handle February and December.
        /// </summary>
        private DateTime AyinSonGunu()
        {
            DateTime Sonuc = AyinIlkGunu();
            Sonuc=Sonuc.AddMonths(1); //Ayın İlk Gününe 1 Ay Ekledik 
            Sonuc=Sonuc.AddDays(-1); //1 Gün Çıkardık Ayın Son Gününü elde ettik.
            return Sonuc;
        }
        public bool? IsSonGun
        {
            get
            {
                return issongun;
            }
            set
            {
                issongun = value;
                // True sets the month's last day, false its first day, and null the current date
                // and time. The date is computed only when the property is assigned.
                if (issongun==true)
                {
                    this.EditValue = AyinSonGunu();
                }
                else if (issongun==false)
                {
                    this.EditValue = AyinIlkGunu();
                }
                else if(issongun==null)
                {
                    this.EditValue = DateTime.Now;
                }
              
            }
        }
    }
}
