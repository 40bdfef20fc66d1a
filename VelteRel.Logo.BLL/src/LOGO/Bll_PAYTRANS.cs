/*
 * Builds one payment-transaction row from a card reference, fiche reference, total and cashier
 * text, and fills every other column with fixed codes, zeros or the current time. It saves the row
 * through the inherited Add and returns it.
 */
using System;
using VelteRel.Logo.DAL;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL.LOGO
{
  public class Bll_PAYTRANS : BaseDataObject<LG_001_01_PAYTRANS>
  {
    /// <summary>
    /// No argument is checked, so zero, negative or null values go into the row as given.
    /// </summary>
    public LG_001_01_PAYTRANS Ekle(int CARDREF,int FICHREF, double TOTAL,string KASIYER)
    {
      LG_001_01_PAYTRANS item = new LG_001_01_PAYTRANS();
      item.CARDREF = CARDREF;
      // DATE_, PROCDATE and DISCDUEDATE each read DateTime.Now separately, so they can differ by a
      // few ticks.
      item.DATE_ = DateTime.Now;
      item.MODULENR = 4;
      item.SIGN = 0;
      item.FICHEREF = FICHREF;
      item.FICHELINEREF = 0;
      item.TRCODE = 7;
      item.TOTAL = TOTAL;
      item.PAID = 0;
      item.EARLYINTRATE = 0;
      item.LATELYINTRATE = 0;
      item.CROSSREF = 0;
      item.PAIDINCASH = 0;
      item.CANCELLED = 0;
      item.PROCDATE = DateTime.Now;
      item.TRCURR = 0;
      item.TRRATE = 0;
      item.REPORTRATE = 1;
      item.MODIFIED = 0;
      item.REMINDLEV = 0;
      item.REMINDSENT = 0;
      item.CROSSCURR = 0;
      item.CROSSTOTAL = 0;
      item.DISCFLAG = 0;
      item.SITEID = 0;
      item.ORGLOGICREF = 0;
      item.WFSTATUS = 0;
      item.CLOSINGRATE = 0;
      item.DISCDUEDATE = DateTime.Now;
      item.OPSTAT = 0;
      item.RECSTATUS = 0;
      item.INFIDX = 0;
      item.PAYNO = 1;
      item.DELAYTOTAL = 0;
      item.LASTSENDREMLEV = 0;
      item.POINTTRANS = 0;
      item.POSCOMSN = 0;
      item.POINTCOMSN = 0;
      item.BANKACCREF = 0;
      item.PAYMENTTYPE= 0;
      item.CASHACCREF = 0;
      item.TRNET = 0;
      item.REPAYPLANREF = 0;
      item.DUEDIFFCOMSN = 0;
      item.CALCTYPE = 0;
      item.NETTOTAL = 0;
      item.REPYPLNAPPLIED = 0;
      item.PAYTRCURR = 0;
      item.PAYTRRATE = 0;
      item.PAYTRNET = 0;
      item.BNTRCREATED = 0;
      item.BNFCHREF = 0;
      item.BNFLNREF = 0;
      item.INSTALTYPE = 0;
      item.MAININSTALREF = 0;
      item.ORGLOGOID = null;
      item.STLINEREF = 0;
      // The cashier text is stored unchanged in SPECODE.
      item.SPECODE= KASIYER;
      item.CLDIFFINV = 0;
      item.DEVIR = 0;
      item.DEVIRBRANCH = 0;
      item.DEVIRDEPARTMENT = 0;
      
      // Add takes an array, so the single row is wrapped in a one-element array on a separate
      // Bll_PAYTRANS instance.
      new Bll_PAYTRANS().Add(new LG_001_01_PAYTRANS[] { item });

      // The returned object is the same instance handed to Add.
      return item;
    }
  }
}
