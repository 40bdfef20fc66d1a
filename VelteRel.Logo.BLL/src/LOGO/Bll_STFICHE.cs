/*
 * Creates one LG_001_01_STFICHE header row and saves it through the inherited repository. Ekle
 * takes the account, the optional sales adviser, the fiche number, the invoice link and four
 * totals from the caller. Nearly every other column is filled with a fixed constant, zero or null.
 * The caller's values are copied across unchanged, and the saved entity is returned.
 */
using VelteRel.Logo.BLL.Base;
using VelteRel.Logo.DAL;
using System;

namespace VelteRel.Logo.BLL.LOGO
{
    public class Bll_STFICHE : BaseDataObject<LG_001_01_STFICHE>
    {
        /// <summary>
        /// Nothing here checks or rounds the arguments. A duplicate FISNO or a wrong CariRef
        /// reaches the database as given.
        /// </summary>
        public LG_001_01_STFICHE Ekle(int CariRef, int? SatisDanismaniRef, string FISNO, int INVOICEREF, double TOTALDISCOUNTED, double TOTALVAT, double GROSSTOTAL, double NETTOTAL)
        {
            LG_001_01_STFICHE INSERTmodel = new LG_001_01_STFICHE();

            // These codes are fixed for every row this method writes. Callers cannot change them.
            INSERTmodel.GRPCODE = 2;
            INSERTmodel.TRCODE = 7;
            INSERTmodel.IOCODE = 3;
            // INVNO is copied from FICHENO, so it must be assigned after FICHENO. Both end up
            // equal to FISNO.
            INSERTmodel.FICHENO = FISNO;
            // DATE_ takes the current date and time, while FTIME stays 0.
            INSERTmodel.DATE_ = DateTime.Now;
            INSERTmodel.FTIME = 0;
            INSERTmodel.DOCODE = null;
            INSERTmodel.INVNO = INSERTmodel.FICHENO;
            // A null adviser gives a null SPECODE. Otherwise the number is stored as text, for
            // example 15 becomes "15".
            INSERTmodel.SPECODE = SatisDanismaniRef?.ToString();
            INSERTmodel.CYPHCODE = null;
            INSERTmodel.INVOICEREF = INVOICEREF;
            INSERTmodel.CLIENTREF = CariRef;
            INSERTmodel.RECVREF = 0;
            INSERTmodel.ACCOUNTREF = 0;
            INSERTmodel.CENTERREF = 0;
            INSERTmodel.PRODORDERREF = 0;
            INSERTmodel.PORDERFICHENO = null;
            INSERTmodel.SOURCETYPE = 0;
            INSERTmodel.SOURCEINDEX = 0;
            INSERTmodel.SOURCEWSREF = null;
            INSERTmodel.SOURCEPOLNREF = 0;
            INSERTmodel.SOURCECOSTGRP = 0;
            INSERTmodel.DESTTYPE = 0;
            INSERTmodel.DESTINDEX = 0;
            INSERTmodel.DESTWSREF = 0;
            INSERTmodel.DESTPOLNREF = 0;
            INSERTmodel.DESTCOSTGRP = 0;
            INSERTmodel.FACTORYNR = 0;
            INSERTmodel.BRANCH = 0;
            INSERTmodel.DEPARTMENT = 0;
            INSERTmodel.COMPBRANCH = 0;
            INSERTmodel.COMPDEPARTMENT = 0;
            INSERTmodel.COMPFACTORY = 0;
            INSERTmodel.PRODSTAT = 0;
            INSERTmodel.DEVIR = 0;
            INSERTmodel.CANCELLED = 0;
            INSERTmodel.BILLED = 1;
            INSERTmodel.ACCOUNTED = 0;
            INSERTmodel.UPDCURR = 0;
            INSERTmodel.INUSE = 0;
            INSERTmodel.INVKIND = 0;
            INSERTmodel.ADDDISCOUNTS = 0;
            INSERTmodel.TOTALDISCOUNTS = 0;
            // Only the discounted amount is recorded. TOTALDISCOUNTS and ADDDISCOUNTS stay 0.
            INSERTmodel.TOTALDISCOUNTED = TOTALDISCOUNTED; //INDIRIMLERIN TOPLAM KDV HARIC HALI
            INSERTmodel.ADDEXPENSES = 0;
            INSERTmodel.TOTALEXPENSES = 0;
            INSERTmodel.TOTALDEPOZITO = 0;
            INSERTmodel.TOTALPROMOTIONS = 0;
            // The totals are stored as given and are not recalculated from lines. Nothing checks
            // that NETTOTAL equals GROSSTOTAL less discounts plus TOTALVAT.
            INSERTmodel.TOTALVAT = TOTALVAT;
            INSERTmodel.GROSSTOTAL = GROSSTOTAL; // URUNLERIN TOPLAM KDV HARIC HALI
            INSERTmodel.NETTOTAL = NETTOTAL;    // URUNLERIN TOPLAM KDV DAHIL HALI FiLE VE FATURA DA GÖRÜNEN DEGER
            INSERTmodel.GENEXP1 = null;
            INSERTmodel.GENEXP2 = null;
            INSERTmodel.GENEXP3 = null;
            INSERTmodel.GENEXP4 = null;
            // With a rate of 1, REPORTNET equals NETTOTAL. For example, a NETTOTAL of 118.0 gives
            // a REPORTNET of 118.0.
            INSERTmodel.REPORTRATE = 1;
            INSERTmodel.REPORTNET = NETTOTAL; //FATURA TOTALI
            INSERTmodel.EXTENREF = 0;
            INSERTmodel.PAYDEFREF = 0;
            INSERTmodel.PRINTCNT = 0;
            INSERTmodel.FICHECNT = 1;
            INSERTmodel.ACCFICHEREF = 0;
            // The creator is always user 1. The modified fields stay zero or null because the row
            // is new.
            INSERTmodel.CAPIBLOCK_CREATEDBY = 1;
            // Each part of the timestamp reads DateTime.Now separately. Hour, minute and second
            // fit in Int16 because they are below 24 or 60.
            INSERTmodel.CAPIBLOCK_CREADEDDATE = DateTime.Now;
            INSERTmodel.CAPIBLOCK_CREATEDHOUR = Convert.ToInt16(DateTime.Now.Hour);
            INSERTmodel.CAPIBLOCK_CREATEDMIN = Convert.ToInt16(DateTime.Now.Minute);
            INSERTmodel.CAPIBLOCK_CREATEDSEC = Convert.ToInt16(DateTime.Now.Second);
            INSERTmodel.CAPIBLOCK_MODIFIEDBY = 0;
            INSERTmodel.CAPIBLOCK_MODIFIEDDATE = null;
            INSERTmodel.CAPIBLOCK_MODIFIEDHOUR = 0;
            INSERTmodel.CAPIBLOCK_MODIFIEDMIN = 0;
            INSERTmodel.CAPIBLOCK_MODIFIEDSEC = 0;
            INSERTmodel.SALESMANREF = 0;
            INSERTmodel.CANCELLEDACC = 0;
            INSERTmodel.SHPTYPCOD = null;
            INSERTmodel.SHPAGNCOD = null;
            INSERTmodel.TRACKNR = null;
            INSERTmodel.GENEXCTYP = 2;
            INSERTmodel.LINEEXCTYP = 0;
            INSERTmodel.TRADINGGRP = null;
            INSERTmodel.TEXTINC = 0;
            INSERTmodel.SITEID = 0;
            INSERTmodel.RECSTATUS = 0;
            INSERTmodel.ORGLOGICREF = 0;
            INSERTmodel.WFSTATUS = 0;
            INSERTmodel.SHIPINFOREF = 0;
            INSERTmodel.DISTORDERREF = 0;
            INSERTmodel.SENDCNT = 0;
            INSERTmodel.DLVCLIENT = 0;
            INSERTmodel.DOCTRACKINGNR = null;
            INSERTmodel.ADDTAXCALC = 0;
            INSERTmodel.TOTALADDTAX = 0;
            INSERTmodel.UGIRTRACKINGNO = null;
            INSERTmodel.QPRODFCREF = 0;
            INSERTmodel.VAACCREF = 0;
            INSERTmodel.VACENTERREF = 0;
            INSERTmodel.ORGLOGOID = null;
            INSERTmodel.FROMEXIM = 0;
            INSERTmodel.FRGTYPCOD = null;
            INSERTmodel.TRCURR = 0;
            INSERTmodel.TRRATE = 0;
            INSERTmodel.TRNET = 0;
            INSERTmodel.EXIMWHFCREF = 0;
            INSERTmodel.EXIMFCTYPE = 0;
            INSERTmodel.MAINSTFCREF = 0;
            INSERTmodel.FROMORDWITHPAY = 0;
            INSERTmodel.PROJECTREF = 0;
            INSERTmodel.WFLOWCRDREF = 0;
            INSERTmodel.STATUS = 0;
            INSERTmodel.UPDTRCURR = 0;
            INSERTmodel.TOTALEXADDTAX = 0;
            INSERTmodel.AFFECTCOLLATRL = 0;
            INSERTmodel.DEDUCTIONPART1 = 2;
            INSERTmodel.DEDUCTIONPART2 = 3;
            INSERTmodel.GRPFIRMTRANS = 0;
            INSERTmodel.AFFECTRISK = 0;
            INSERTmodel.DISPSTATUS = 1;
            INSERTmodel.APPROVE = 0;
            INSERTmodel.APPROVEDATE = null;
            INSERTmodel.CANTCREDEDUCT = 0;
            INSERTmodel.SHIPDATE = null;
            INSERTmodel.SHIPTIME = 0;
            INSERTmodel.ENTRUSTDEVIR = 0;
            INSERTmodel.RELTRANSFCREF = 0;
            INSERTmodel.FROMTRANSFER = 0;
            // Every call gets a new GUID, so two calls with the same FISNO still produce rows with
            // different GUIDs.
            INSERTmodel.GUID = Guid.NewGuid().ToString();
            INSERTmodel.GLOBALID = null;
            INSERTmodel.COMPSTFCREF = 0;
            INSERTmodel.COMPINVREF = 0;
            INSERTmodel.TOTALSERVICES = 0;
            INSERTmodel.CAMPAIGNCODE = null;
            INSERTmodel.EINVOICE = 0;
            INSERTmodel.NOCALCULATE = 0;
            INSERTmodel.OFFERREF = 0;
            INSERTmodel.EINVOICETYP = 0;

            // The insert goes through a new Bll_STFICHE instance rather than this one, so it runs
            // BaseDataObject.Add on that object. The returned INSERTmodel is the same object that
            // was passed to Add.
            new Bll_STFICHE().Add(INSERTmodel);
            return INSERTmodel;
        }
    }
}
