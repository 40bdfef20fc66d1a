/*
 * Plain data holder for one payment-transaction record. Each property mirrors a column of the same
 * name, with no logic or validation, so its values are only as consistent as the code that fills
 * them.
 */
namespace VelteRel.Logo.DAL
{
    using System;
    
    public class LG_001_01_PAYTRANS
    {
        /// <summary>
        /// The only non-nullable number here, so it is 0 on a new object rather than null.
        /// </summary>
        public int LOGICALREF { get; set; }
        public Nullable<int> CARDREF { get; set; }
        /// <summary>
        /// Nullable fields read null when there is no value, which stays distinct from 0 or a zero
        /// date. Check HasValue before reading .Value, which throws on null.
        /// </summary>
        public Nullable<System.DateTime> DATE_ { get; set; }
        public Nullable<short> MODULENR { get; set; }
        public Nullable<short> SIGN { get; set; }
        public Nullable<int> FICHEREF { get; set; }
        public Nullable<int> FICHELINEREF { get; set; }
        public Nullable<short> TRCODE { get; set; }
        /// <summary>
        /// Amounts such as TOTAL and PAID are double, so decimal fractions like 0.1 are held
        /// approximately. Sums may differ in the last digits from exact decimal arithmetic.
        /// </summary>
        public Nullable<double> TOTAL { get; set; }
        public Nullable<double> PAID { get; set; }
        public Nullable<double> EARLYINTRATE { get; set; }
        public Nullable<double> LATELYINTRATE { get; set; }
        public Nullable<int> CROSSREF { get; set; }
        public Nullable<short> PAIDINCASH { get; set; }
        public Nullable<short> CANCELLED { get; set; }
        public Nullable<System.DateTime> PROCDATE { get; set; }
        public Nullable<short> TRCURR { get; set; }
        public Nullable<double> TRRATE { get; set; }
        public Nullable<double> REPORTRATE { get; set; }
        public Nullable<short> MODIFIED { get; set; }
        public Nullable<short> REMINDLEV { get; set; }
        public Nullable<short> REMINDSENT { get; set; }
        public Nullable<short> CROSSCURR { get; set; }
        /// <summary>
        /// CROSSTOTAL and CROSSCURR are related by name only; nothing in this class converts
        /// between them.
        /// </summary>
        public Nullable<double> CROSSTOTAL { get; set; }
        public Nullable<short> DISCFLAG { get; set; }
        public Nullable<short> SITEID { get; set; }
        public Nullable<int> ORGLOGICREF { get; set; }
        public Nullable<int> WFSTATUS { get; set; }
        public Nullable<double> CLOSINGRATE { get; set; }
        public Nullable<System.DateTime> DISCDUEDATE { get; set; }
        public Nullable<short> OPSTAT { get; set; }
        public Nullable<short> RECSTATUS { get; set; }
        public Nullable<double> INFIDX { get; set; }
        public Nullable<short> PAYNO { get; set; }
        public Nullable<double> DELAYTOTAL { get; set; }
        public Nullable<int> LASTSENDREMLEV { get; set; }
        public Nullable<short> POINTTRANS { get; set; }
        public Nullable<double> POSCOMSN { get; set; }
        public Nullable<double> POINTCOMSN { get; set; }
        public Nullable<int> BANKACCREF { get; set; }
        public Nullable<short> PAYMENTTYPE { get; set; }
        public Nullable<int> CASHACCREF { get; set; }
        public Nullable<double> TRNET { get; set; }
        public Nullable<int> REPAYPLANREF { get; set; }
        public Nullable<double> DUEDIFFCOMSN { get; set; }
        public Nullable<short> CALCTYPE { get; set; }
        public Nullable<double> NETTOTAL { get; set; }
        public Nullable<short> REPYPLNAPPLIED { get; set; }
        public Nullable<short> PAYTRCURR { get; set; }
        public Nullable<double> PAYTRRATE { get; set; }
        public Nullable<double> PAYTRNET { get; set; }
        public Nullable<short> BNTRCREATED { get; set; }
        public Nullable<int> BNFCHREF { get; set; }
        public Nullable<int> BNFLNREF { get; set; }
        public Nullable<short> INSTALTYPE { get; set; }
        public Nullable<int> MAININSTALREF { get; set; }
        /// <summary>
        /// ORGLOGOID and SPECODE are strings, which can already hold null without Nullable.
        /// </summary>
        public string ORGLOGOID { get; set; }
        public Nullable<int> STLINEREF { get; set; }
        public string SPECODE { get; set; }
        public Nullable<short> CLDIFFINV { get; set; }
        public Nullable<short> DEVIR { get; set; }
        public Nullable<short> DEVIRBRANCH { get; set; }
        public Nullable<short> DEVIRDEPARTMENT { get; set; }
    }
}
