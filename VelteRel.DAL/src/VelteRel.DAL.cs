/*
 * Declares plain property-bag classes, many of them nullable columns. Some are linked to one
 * another only through navigation properties typed as a related class or as an ICollection of one,
 * and the constructors start those collections as empty HashSets. The one static helper, Prosess,
 * copies values by reflection from any object into another object or into a new instance of a
 * given type. It pairs public properties that have the same name and a compatible type. No class
 * here calls a method of another, so any flow between them runs through Prosess or through code
 * that reads and sets these properties. The repeated namespace blocks all add to the same
 * VelteRel.DAL namespace.
 */
namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Holds a required int key, nullable scalar columns and four navigation properties. The Ref
    /// properties and the navigation properties are separate members, and nothing in this class
    /// keeps a Ref value and its object in step.
    /// </summary>
    public class MX_001_KSLINES
    {
        public MX_001_KSLINES()
        {
            // Starting with an empty HashSet lets code call Add on a new object without a null
            // check. The class overrides neither Equals nor GetHashCode, so the set compares by
            // reference. Adding one instance twice keeps a single entry, while two different
            // objects with the same LogicalRef are both kept.
            this.MX_001_CLFLINE = new HashSet<MX_001_CLFLINE>();
        }

        /// <summary>
        /// The only non-nullable scalar here; a newly built object has 0 until it is assigned.
        /// </summary>
        public int LogicalRef { get; set; }
        public Nullable<int> KasaRef { get; set; }
        public string BelgeNo { get; set; }
        public Nullable<int> IslemTuru { get; set; }
        /// <summary>
        /// Reading .Value on a null Sign throws InvalidOperationException, so check HasValue or use
        /// GetValueOrDefault, which gives 0.
        /// </summary>
        public Nullable<byte> Sign { get; set; }
        public Nullable<int> CardRef { get; set; }
        /// <summary>
        /// Lifted arithmetic spreads null: 100m + a null Tutar gives null, not 100. LINQ Sum over
        /// decimal? skips null entries, so Sum of 100, null and 50 is 150.
        /// </summary>
        public Nullable<decimal> Tutar { get; set; }
        public string SlsMan { get; set; }
        public Nullable<System.DateTime> IslemTarihi { get; set; }
        public string Text { get; set; }
        public Nullable<int> AciklamaRef { get; set; }
    
        /// <summary>
        /// Navigation properties are virtual so Entity Framework can override them in a runtime
        /// proxy when the context creates proxies. Without a proxy, a reference stays null until it
        /// is set or loaded.
        /// </summary>
        public virtual MX_001_Aciklamalar MX_001_Aciklamalar { get; set; }
        public virtual MX_001_CLCARD MX_001_CLCARD { get; set; }
        public virtual ICollection<MX_001_CLFLINE> MX_001_CLFLINE { get; set; }
        public virtual MX_001_Kasa MX_001_Kasa { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Has no navigation properties and no constructor, so it reaches no other class through its
    /// own members. Object is an unformatted string.
    /// </summary>
    public class MX_001_LOG
    {
        public int LogicalRef { get; set; }
        public Nullable<int> IslemTuru { get; set; }
        public Nullable<System.DateTime> IslemTarihSaati { get; set; }
        public string SlsMan { get; set; }
        public string Aciklama { get; set; }
        public Nullable<decimal> Tutar { get; set; }
        public string Object { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Only the parent side of a link: it holds a collection of MX_001_ITEMS and refers to nothing
    /// else.
    /// </summary>
    public class MX_001_Mark
    {
        public MX_001_Mark()
        {
            this.MX_001_ITEMS = new HashSet<MX_001_ITEMS>();
        }

        public int LogicalRef { get; set; }
        public string MarkName { get; set; }
    
        public virtual ICollection<MX_001_ITEMS> MX_001_ITEMS { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// A key and one string, with no links and no constructor.
    /// </summary>
    public class MX_001_Mensei
    {
        public int LogicalRef { get; set; }
        public string Mensei { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// The decimal amounts are plain stored values. None is worked out from the MX_001_ORFLINE
    /// collection inside this class, so each keeps whatever a caller last assigned.
    /// </summary>
    public class MX_001_ORFICHE
    {
        public MX_001_ORFICHE()
        {
            this.MX_001_ORFLINE = new HashSet<MX_001_ORFLINE>();
        }

        public int LogicalRef { get; set; }
        public Nullable<int> CardRef { get; set; }
        public string BelgeNo { get; set; }
        public Nullable<System.DateTime> SiparisTarihi { get; set; }
        public Nullable<System.DateTime> VadeTarihi { get; set; }
        public string Text { get; set; }
        public Nullable<int> BelgeTuru { get; set; }
        public Nullable<decimal> Toplam { get; set; }
        public Nullable<decimal> IskontoOran { get; set; }
        public Nullable<decimal> IskontoTutar { get; set; }
        public Nullable<decimal> FaturaIskontoTutar { get; set; }
        public Nullable<decimal> AraToplam { get; set; }
        public Nullable<decimal> Kdv { get; set; }
        public Nullable<decimal> NetToplam { get; set; }
        public string SlsMan { get; set; }
        /// <summary>
        /// Has three states. Status == true treats null as false, while Status.Value throws on
        /// null.
        /// </summary>
        public Nullable<bool> Status { get; set; }
        /// <summary>
        /// Unlike CardRef, InvoiceRef has no matching navigation property here, so any object it
        /// points at has to be fetched separately by its number.
        /// </summary>
        public Nullable<int> InvoiceRef { get; set; }
        public Nullable<System.DateTime> FaturalanmaTarihi { get; set; }
        public string FaturaBelgeNo { get; set; }
    
        public virtual MX_001_CLCARD MX_001_CLCARD { get; set; }
        public virtual ICollection<MX_001_ORFLINE> MX_001_ORFLINE { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Has no constructor because it owns no collection; it points up to an item, a card and an
    /// MX_001_ORFICHE.
    /// </summary>
    public class MX_001_ORFLINE
    {
        public int LogicalRef { get; set; }
        public Nullable<int> ItemsRef { get; set; }
        public Nullable<System.DateTime> IslemTarihi { get; set; }
        public Nullable<int> IslemTuru { get; set; }
        public Nullable<int> OrficheRef { get; set; }
        /// <summary>
        /// Nullable, so in a LINQ to Objects OrderBy the default comparer puts rows with a null
        /// SatirNo before every numbered row.
        /// </summary>
        public Nullable<int> SatirNo { get; set; }
        public Nullable<int> CLCardRef { get; set; }
        public Nullable<decimal> Miktar { get; set; }
        public Nullable<decimal> BirimFiyat { get; set; }
        /// <summary>
        /// The three rates and IskontoTutar sit side by side. No property here combines them, so
        /// how they relate depends on the code that fills them.
        /// </summary>
        public Nullable<decimal> IskontoOran1 { get; set; }
        public Nullable<decimal> IskontoOran2 { get; set; }
        public Nullable<decimal> IskontoOran3 { get; set; }
        public Nullable<decimal> IskontoTutar { get; set; }
        public Nullable<decimal> IskontoluBirimFiyati { get; set; }
        public Nullable<decimal> AraTutar { get; set; }
        public Nullable<decimal> Kdv { get; set; }
        public Nullable<decimal> Tutar { get; set; }
        public Nullable<decimal> KdvOran { get; set; }
        public string SlsMan { get; set; }
    
        public virtual MX_001_CLCARD MX_001_CLCARD { get; set; }
        public virtual MX_001_ITEMS MX_001_ITEMS { get; set; }
        public virtual MX_001_ORFICHE MX_001_ORFICHE { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Carries its own Sign, SlsMan and Text, like MX_001_KSLINES, but its only link is to
    /// MX_001_CLCARD.
    /// </summary>
    public class MX_001_Puan
    {
        public int LogicalRef { get; set; }
        public Nullable<int> CardRef { get; set; }
        public string BelgeNo { get; set; }
        public Nullable<System.DateTime> IslemTarihi { get; set; }
        public Nullable<decimal> PuanTutar { get; set; }
        public Nullable<decimal> PuanOran { get; set; }
        public Nullable<byte> Sign { get; set; }
        public string SlsMan { get; set; }
        public string Text { get; set; }
    
        public virtual MX_001_CLCARD MX_001_CLCARD { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// The constructor starts MX_001_STLINE empty for the same reason as in the other parent
    /// classes: Add works without a null check, and entries compare by reference.
    /// </summary>
    public class MX_001_Saticilar
    {
        public MX_001_Saticilar()
        {
            this.MX_001_STLINE = new HashSet<MX_001_STLINE>();
        }

        public int LogicalRef { get; set; }
        public string AdiSoyadi { get; set; }
        public string Adres { get; set; }
        public string Referans { get; set; }
        public string Telefon { get; set; }
        public Nullable<System.DateTime> GirisTarihi { get; set; }
        public Nullable<System.DateTime> CikisTarihi { get; set; }
        /// <summary>
        /// A nullable flag: Durumu == true is false for both false and null.
        /// </summary>
        public Nullable<bool> Durumu { get; set; }
        /// <summary>
        /// A double, unlike the decimal amounts elsewhere. C# will not mix double and decimal
        /// without a cast, so code such as tutar * (decimal)PrimOrani.Value is needed. A double
        /// also cannot hold every decimal fraction exactly.
        /// </summary>
        public Nullable<double> PrimOrani { get; set; }
    
        public virtual ICollection<MX_001_STLINE> MX_001_STLINE { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// No enum is declared for Type in this code, so its int values have no names here.
    /// </summary>
    public class MX_001_SLSMAN
    {
        public int LogicalRef { get; set; }
        public string Sifre { get; set; }
        public string Name { get; set; }
        public Nullable<int> Type { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Shares every scalar name of MX_001_ORFLINE except OrficheRef, which InvoiceRef replaces. It
    /// adds DepoKodu, Sign, SaticiRef, Maliyet and NetFiyat, and it links to MX_001_INVOICE and
    /// MX_001_Saticilar instead of MX_001_ORFICHE.
    /// </summary>
    public class MX_001_STLINE
    {
        public int LogicalRef { get; set; }
        public Nullable<int> ItemsRef { get; set; }
        public Nullable<System.DateTime> IslemTarihi { get; set; }
        public Nullable<int> IslemTuru { get; set; }
        public Nullable<int> InvoiceRef { get; set; }
        public Nullable<int> SatirNo { get; set; }
        public Nullable<int> CLCardRef { get; set; }
        public Nullable<int> DepoKodu { get; set; }
        public Nullable<decimal> Miktar { get; set; }
        public Nullable<decimal> BirimFiyat { get; set; }
        public Nullable<decimal> IskontoOran1 { get; set; }
        public Nullable<decimal> IskontoOran2 { get; set; }
        public Nullable<decimal> IskontoOran3 { get; set; }
        public Nullable<decimal> IskontoTutar { get; set; }
        public Nullable<decimal> IskontoluBirimFiyati { get; set; }
        public Nullable<decimal> AraTutar { get; set; }
        public Nullable<decimal> Kdv { get; set; }
        public Nullable<decimal> Tutar { get; set; }
        public Nullable<decimal> KdvOran { get; set; }
        public string SlsMan { get; set; }
        public Nullable<byte> Sign { get; set; }
        public Nullable<int> SaticiRef { get; set; }
        public Nullable<decimal> Maliyet { get; set; }
        public Nullable<decimal> NetFiyat { get; set; }
    
        public virtual MX_001_CLCARD MX_001_CLCARD { get; set; }
        public virtual MX_001_INVOICE MX_001_INVOICE { get; set; }
        public virtual MX_001_ITEMS MX_001_ITEMS { get; set; }
        public virtual MX_001_Saticilar MX_001_Saticilar { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Holds VAT-group text columns and the collection of MX_001_ITEMS that refers to it.
    /// </summary>
    public class MX_001_VatGroup
    {
        public MX_001_VatGroup()
        {
            this.MX_001_ITEMS = new HashSet<MX_001_ITEMS>();
        }

        public int LogicalRef { get; set; }
        public string VatName { get; set; }
        public string VatBarcode { get; set; }
    
        public virtual ICollection<MX_001_ITEMS> MX_001_ITEMS { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Has the same three property names and types as MX_SmsSablon. The two are separate types, so
    /// one cannot be passed where the other is expected, but Prosess copies all three values
    /// between them.
    /// </summary>
    public class MX_BarkodSablon
    {
        public int LogicalRef { get; set; }
        public string SablonAdi { get; set; }
        public string Sablon { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// A parent of MX_001_CLCARD rows; the constructor's HashSet avoids a null check before Add.
    /// </summary>
    public class MX_CLCARDGRUP
    {
        public MX_CLCARDGRUP()
        {
            this.MX_001_CLCARD = new HashSet<MX_001_CLCARD>();
        }

        public int LogicalRef { get; set; }
        public string Adi { get; set; }
    
        public virtual ICollection<MX_001_CLCARD> MX_001_CLCARD { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Uses Id as its key, not LogicalRef. Every other setting is nullable, so unset columns read
    /// as null. Flags read best as Flag == true, which is false for null, and numbers as Value ??
    /// fallback.
    /// </summary>
    public class MX_Parameters
    {
        public int Id { get; set; }
        public Nullable<int> PesinSatisHesabi { get; set; }
        public Nullable<int> OnTanimKasa { get; set; }
        public string FirmaAdi { get; set; }
        public string FirmaTelefonu { get; set; }
        public string FirmaAdres { get; set; }
        public string FirmaEmail { get; set; }
        public string FirmaWeb { get; set; }
        public string FirmaVD { get; set; }
        public string FirmaVN { get; set; }
        public Nullable<int> DefaultSatisAlani { get; set; }
        public string FisAciklama { get; set; }
        public Nullable<bool> SaticiDanismaniTakip { get; set; }
        public Nullable<decimal> PuanOrani { get; set; }
        /// <summary>
        /// A 64-bit long, unlike the int counters. Putting it into an int needs an explicit cast,
        /// which overflows above 2,147,483,647.
        /// </summary>
        public Nullable<long> BarkodlamaNo { get; set; }
        public string SmsKullaniciAdi { get; set; }
        public string SmsSifre { get; set; }
        public string SmsGorunenAd { get; set; }
        public Nullable<bool> SatisSonrasiCariEkleme { get; set; }
        public Nullable<bool> SatisSirasindaStokMiktari { get; set; }
        /// <summary>
        /// An int rather than a bool, and no named values for it appear here.
        /// </summary>
        public Nullable<int> RiskAsimiKontrol { get; set; }
        public Nullable<bool> KasiyerCariTahsilatiYapsinMi { get; set; }
        public string TeraziTuru { get; set; }
        public Nullable<bool> HitKontrol { get; set; }
        public Nullable<bool> PLUFiyatGoster { get; set; }
        public Nullable<bool> SatisUrunGrupla { get; set; }
        public Nullable<bool> AlisFiyatiniSonSatinalmadanAl { get; set; }
        public Nullable<bool> KasiyerStokGirsinMi { get; set; }
        public Nullable<bool> KasiyerFiyatDegistirsinMi { get; set; }
        public Nullable<bool> KasiyerVeresiyeSatsinMi { get; set; }
        public Nullable<System.DateTime> GununTarihi { get; set; }
        public Nullable<bool> FisNumarasiGoster { get; set; }
        public Nullable<int> SiraNo { get; set; }
        public Nullable<bool> TeraziGoster { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Has ItemsRef but no navigation property, so the item has to be loaded by that number. The
    /// class does not stop two rows from having the same ItemsRef.
    /// </summary>
    public class MX_RafEtiketiListesi
    {
        public int Id { get; set; }
        public Nullable<int> ItemsRef { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Has the same shape as MX_BarkodSablon; see the note there on copying between the two.
    /// </summary>
    public class MX_SmsSablon
    {
        public int LogicalRef { get; set; }
        public string SablonAdi { get; set; }
        public string Sablon { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;
    using System.Collections;

    /// <summary>
    /// Holds the two reflection copy helpers. They share one matching rule: a target property takes
    /// a source value when the names are equal and the target's declared type is assignable from
    /// the source's.
    /// </summary>
    public static class Prosess
    {
        /// <summary>
        /// Copies into an existing object. Target properties with no match keep their values. For
        /// example, copying an MX_001_ORFLINE onto an MX_001_STLINE copies every shared name,
        /// including LogicalRef and MX_001_CLCARD. OrficheRef and MX_001_ORFICHE are skipped, and
        /// InvoiceRef, DepoKodu, Sign, SaticiRef, Maliyet and NetFiyat on the target are left as
        /// they were.
        /// </summary>
        public static void EntityCopyToEntity(object kaynak, object hedef)
        {
            // The target's properties are read once, before the loop, and searched again for each
            // source property, so the work grows as the source count times the target count.
            PropertyInfo[] hedefDatalari = hedef.GetType().GetProperties();
            // Calling GetType on a null kaynak or hedef throws NullReferenceException. Without
            // flags, GetProperties returns the public instance and static properties, inherited
            // ones included, of the runtime type. A subclass's extra properties therefore take
            // part even when the argument is typed as its base.
            foreach (var item in kaynak.GetType().GetProperties())
            {
                foreach (var item2 in hedefDatalari)
                {
                    // The name test is ordinal and case-sensitive, so id does not match Id. By the
                    // assignability test, an int source fills a Nullable<int> target, but a
                    // Nullable<int> source is skipped for an int target.
                    if (item2.Name == item.Name && item2.PropertyType.IsAssignableFrom(item.PropertyType))
                    {
                        // Copies the value itself, not a clone. Navigation objects, collections
                        // and byte arrays end up shared by both objects. For a matched pair,
                        // SetValue throws if the target has no public setter, and GetValue throws
                        // if the source has no public getter or is an indexer.
                        item2.SetValue(hedef, item.GetValue(kaynak, null), null);
                        // Ends the inner search at the first matching target, so each source
                        // property is written at most once.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same matching as EntityCopyToEntity, but creates the target itself and returns
        /// it.
        /// </summary>
        public static T EntityCopyToEntity2<T>(object kaynak)
        {
            // Needs a public parameterless constructor on T, or Activator throws
            // MissingMethodException. The constructor runs first, so an entity's new HashSet is
            // replaced whenever the source has a matching collection property. For example,
            // EntityCopyToEntity2<MX_001_Mark>(mark) returns an object whose MX_001_ITEMS is
            // mark's own collection.
            T hedef = (T)Activator.CreateInstance(typeof(T));
            // The target side reads properties from the static type T, while the source side uses
            // the runtime type of kaynak.
            PropertyInfo[] hedefDatalari = typeof(T).GetProperties();
            foreach (var item in kaynak.GetType().GetProperties())
            {
                foreach (var item2 in hedefDatalari)
                {
                    if (item2.Name == item.Name && item2.PropertyType.IsAssignableFrom(item.PropertyType))
                    {
                        item2.SetValue(hedef, item.GetValue(kaynak, null), null);
                        break;
                    }
                }
            }
            // Properties with no source match keep their constructor values. For example,
            // EntityCopyToEntity2<MX_001_KSLINES>(row) from a Vw_analiz_KasaHareket keeps an empty
            // MX_001_CLFLINE set and a null Sign.
            return hedef;
        }
    }

}

namespace VelteRel.DAL
{
    using System;

    /// <summary>
    /// Here version may be null, and definition holds raw bytes that Prosess shares by reference
    /// when it copies them.
    /// </summary>
    public class sp_helpdiagramdefinition_Result
    {
        public Nullable<int> version { get; set; }
        public byte[] definition { get; set; }
    }

    /// <summary>
    /// ID and OwnerID are non-nullable ints, so unlike version they cannot hold a missing value and
    /// read 0 until set.
    /// </summary>
    public class sp_helpdiagrams_Result
    {
        public string Database { get; set; }
        public string Name { get; set; }
        public int ID { get; set; }
        public string Owner { get; set; }
        public int OwnerID { get; set; }
    }
}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Has no property named LogicalRef or Id. Its version and definition match
    /// sp_helpdiagramdefinition_Result by name and type, so Prosess copies both between the two.
    /// </summary>
    public class sysdiagrams
    {
        public string name { get; set; }
        public int principal_id { get; set; }
        public int diagram_id { get; set; }
        public Nullable<int> version { get; set; }
        public byte[] definition { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// A flat row with no navigation properties: text columns such as Name and IslemTuruAdi sit
    /// beside the raw Ref ints. The date appears as IslemTarihi and again as separate int day,
    /// month and year parts, and nothing here keeps them consistent.
    /// </summary>
    public class Vw_analiz_BankaHareket
    {
        public int LogicalRef { get; set; }
        public Nullable<int> BankRef { get; set; }
        public string Name { get; set; }
        public string IslemTuruAdi { get; set; }
        public Nullable<int> CardRef { get; set; }
        public string BelgeNo { get; set; }
        public Nullable<int> KasaRef { get; set; }
        public string SlsMan { get; set; }
        public string Text { get; set; }
        public Nullable<int> BankaHareketIslemTarihiGun { get; set; }
        public Nullable<int> BankaHareketIslemTarihiAy { get; set; }
        public Nullable<int> BankaHareketIslemTarihiYil { get; set; }
        public Nullable<System.DateTime> IslemTarihi { get; set; }
        public string Satirtipi { get; set; }
        public Nullable<decimal> Tutar { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Puts the card columns, balance and point totals, and the movement columns all in one flat
    /// object, with no navigation properties.
    /// </summary>
    public class Vw_analiz_CariHareket
    {
        public int LogicalRef { get; set; }
        public string Code { get; set; }
        public string Definition_ { get; set; }
        public string Addr1 { get; set; }
        public string Country { get; set; }
        public string Email { get; set; }
        public string TelNumber { get; set; }
        public string GsmNumber { get; set; }
        public Nullable<int> GrupRef { get; set; }
        public Nullable<decimal> RiskLimiti { get; set; }
        public Nullable<decimal> Borcu { get; set; }
        public Nullable<decimal> Alacagi { get; set; }
        public Nullable<decimal> Bakiyesi { get; set; }
        public Nullable<decimal> KazanilanPuan { get; set; }
        public Nullable<decimal> HarcananPuan { get; set; }
        public Nullable<decimal> KalanPuan { get; set; }
        public string IslemCode { get; set; }
        public Nullable<int> CariHareketID { get; set; }
        public string CariHareketIslemTuru { get; set; }
        public string Satirtipi { get; set; }
        public string KasaIslemTuru { get; set; }
        public Nullable<decimal> CariHareketTutar { get; set; }
        public string CariHareketSlsMan { get; set; }
        public Nullable<int> CariHareketIslemTarihiGun { get; set; }
        /// <summary>
        /// The month part is a string here while day and year are ints, unlike the all-int parts in
        /// the bank and cash classes, so sorting by it compares text, not numbers.
        /// </summary>
        public string CariHareketIslemTarihiAy { get; set; }
        public Nullable<int> CariHareketIslemTarihiYil { get; set; }
        public string CariGroupAdi { get; set; }
        public Nullable<System.DateTime> CariHareketIslemTarihi { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Carries every scalar name and type of MX_001_KSLINES except Sign. It adds Satirtipi,
    /// Definition_, Name and the three date parts, so a Prosess copy into MX_001_KSLINES fills all
    /// the shared columns and leaves Sign null.
    /// </summary>
    public class Vw_analiz_KasaHareket
    {
        public int LogicalRef { get; set; }
        public Nullable<int> KasaRef { get; set; }
        public string BelgeNo { get; set; }
        public Nullable<int> IslemTuru { get; set; }
        public string Satirtipi { get; set; }
        public Nullable<int> CardRef { get; set; }
        public string Definition_ { get; set; }
        public Nullable<decimal> Tutar { get; set; }
        public string SlsMan { get; set; }
        public Nullable<int> KasaHareketIslemTarihiGun { get; set; }
        public Nullable<int> KasaHareketIslemTarihiAy { get; set; }
        public Nullable<int> KasaHareketIslemTarihiYil { get; set; }
        public Nullable<System.DateTime> IslemTarihi { get; set; }
        public string Text { get; set; }
        public Nullable<int> AciklamaRef { get; set; }
        public string Name { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Matches MX_001_STLINE on every scalar except its date, which is named StokHareketIslemTarihi
    /// here. A Prosess copy into MX_001_STLINE therefore leaves IslemTarihi null, while the text
    /// columns such as KategoriAdi have no target and are dropped.
    /// </summary>
    public class Vw_analiz_StokHareket
    {
        public int LogicalRef { get; set; }
        public string Name { get; set; }
        public Nullable<int> ItemsRef { get; set; }
        public string KategoriAdi { get; set; }
        public string BirimAdi { get; set; }
        public string MarkaAdi { get; set; }
        public Nullable<int> IslemTuru { get; set; }
        public string IslemTuruAdi { get; set; }
        public Nullable<int> InvoiceRef { get; set; }
        public Nullable<int> SatirNo { get; set; }
        public Nullable<int> CLCardRef { get; set; }
        public string Definition_ { get; set; }
        public Nullable<int> DepoKodu { get; set; }
        public Nullable<decimal> Miktar { get; set; }
        public Nullable<decimal> BirimFiyat { get; set; }
        public Nullable<decimal> IskontoOran1 { get; set; }
        public Nullable<decimal> IskontoOran2 { get; set; }
        public Nullable<decimal> IskontoOran3 { get; set; }
        public Nullable<decimal> IskontoTutar { get; set; }
        public Nullable<decimal> IskontoluBirimFiyati { get; set; }
        public Nullable<decimal> AraTutar { get; set; }
        public Nullable<decimal> Kdv { get; set; }
        public Nullable<decimal> Tutar { get; set; }
        public Nullable<decimal> KdvOran { get; set; }
        public string SlsMan { get; set; }
        public Nullable<byte> Sign { get; set; }
        public Nullable<int> SaticiRef { get; set; }
        public Nullable<decimal> Maliyet { get; set; }
        public Nullable<decimal> NetFiyat { get; set; }
        /// <summary>
        /// These date parts carry the CariHareket prefix even in this class, and Prosess matches
        /// only by name, so they pair only with properties of the same prefixed name.
        /// </summary>
        public Nullable<int> CariHareketIslemTarihiGun { get; set; }
        public Nullable<int> CariHareketIslemTarihiAy { get; set; }
        public Nullable<int> CariHareketIslemTarihiYil { get; set; }
        public Nullable<System.DateTime> StokHareketIslemTarihi { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// The key is a long named PK_ID, unlike the int keys elsewhere, so assigning it to an int
    /// needs an explicit cast. Ay is a string, while Yil is a nullable int.
    /// </summary>
    public class Vw_Aylik_Satis_Raporu
    {
        public long PK_ID { get; set; }
        public string Ay { get; set; }
        public Nullable<int> Yil { get; set; }
        public Nullable<decimal> ToplamSatis { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Giris, Cikis and Bakiye are three separate stored values; this class does not compute Bakiye
    /// from the other two.
    /// </summary>
    public class Vw_Bankalar
    {
        public int LogicalRef { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public Nullable<int> Type { get; set; }
        public string HesapNo { get; set; }
        public Nullable<decimal> Giris { get; set; }
        public Nullable<decimal> Cikis { get; set; }
        public Nullable<decimal> Bakiye { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Holds the card's own columns together with balance and point totals as stored decimals, with
    /// no navigation properties.
    /// </summary>
    public class Vw_Cariler
    {
        public int LogicalRef { get; set; }
        public string Code { get; set; }
        public string Definition_ { get; set; }
        public string Addr1 { get; set; }
        public string Addr2 { get; set; }
        public string Country { get; set; }
        public string Email { get; set; }
        public string Ilgili { get; set; }
        public string TaxOf { get; set; }
        public string TaxNumber { get; set; }
        public string TelNumber { get; set; }
        public string GsmNumber { get; set; }
        /// <summary>
        /// A byte array that Prosess copies by reference, so the copy and the source share one
        /// array.
        /// </summary>
        public byte[] Image { get; set; }
        public string Text { get; set; }
        public string PuanCardNumber { get; set; }
        /// <summary>
        /// The only non-nullable bool among these classes, so it reads false when unset instead of
        /// null.
        /// </summary>
        public bool SmsHaber { get; set; }
        public Nullable<int> GrupRef { get; set; }
        public Nullable<decimal> RiskLimiti { get; set; }
        public string Password { get; set; }
        public Nullable<decimal> Borcu { get; set; }
        public Nullable<decimal> Alacagi { get; set; }
        public Nullable<decimal> Bakiyesi { get; set; }
        public Nullable<decimal> KazanilanPuan { get; set; }
        public Nullable<decimal> HarcananPuan { get; set; }
        public Nullable<decimal> KalanPuan { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// The key is the lowercase id. Prosess matching is case-sensitive, so it never copies id into
    /// an Id or LogicalRef property.
    /// </summary>
    public class Vw_CekSenet
    {
        public int id { get; set; }
        public string CekSenetNo { get; set; }
        public Nullable<int> CekmiSenetmi { get; set; }
        public string CekSenetTur { get; set; }
        public Nullable<System.DateTime> AlinmaTarihi { get; set; }
        public Nullable<System.DateTime> VadeTarihi { get; set; }
        public Nullable<int> ClientRef { get; set; }
        public string Banka { get; set; }
        public string HesapNo { get; set; }
        public string Iban { get; set; }
        public Nullable<decimal> Tutar { get; set; }
        public Nullable<int> TahsilBanka { get; set; }
        /// <summary>
        /// SonDurum is an int and SonDurumu a string; they are separate columns, and no link
        /// between them is enforced here.
        /// </summary>
        public Nullable<int> SonDurum { get; set; }
        public string SonDurumu { get; set; }
        public string CekSenetAsilSahibi { get; set; }
        public string CekinBankasi { get; set; }
        public Nullable<bool> BakiyeEtkilesinmi { get; set; }
        public string Definition_ { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Every amount is a nullable decimal, so null spreads through arithmetic. With KasaGiren at
    /// 500 and Kasacikan null, KasaGiren - Kasacikan is null, not 500; apply ?? 0 to each operand
    /// first.
    /// </summary>
    public class Vw_Durum_Rapor
    {
        public long PK_ID { get; set; }
        public Nullable<decimal> AlacakToplam { get; set; }
        public Nullable<decimal> BorcToplam { get; set; }
        public Nullable<decimal> AlacakSonrasiBorc { get; set; }
        public Nullable<decimal> KasaGiren { get; set; }
        public Nullable<decimal> Kasacikan { get; set; }
        public Nullable<decimal> KasaBakiye { get; set; }
        public Nullable<decimal> BankaGiren { get; set; }
        public Nullable<decimal> BankaCikan { get; set; }
        public Nullable<decimal> BankaBakiye { get; set; }
        public Nullable<decimal> satinalmaenvanteri { get; set; }
        public Nullable<decimal> satisenvanteri { get; set; }
        public Nullable<decimal> SayimEksigi { get; set; }
        public Nullable<decimal> SayimFazlasi { get; set; }
        public Nullable<decimal> Gider { get; set; }
        public Nullable<decimal> Gelir { get; set; }
        public Nullable<decimal> KazanilanPuan { get; set; }
        public Nullable<decimal> HarcananPuan { get; set; }
        public Nullable<decimal> KalanPuan { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// Has the same mix as Vw_Aylik_Satis_Raporu plus a nullable int Gun: a long PK_ID, Ay as a
    /// string and Yil as a nullable int.
    /// </summary>
    public class Vw_Gunluk_Satis_Raporu
    {
        public long PK_ID { get; set; }
        public Nullable<int> Gun { get; set; }
        public string Ay { get; set; }
        public Nullable<int> Yil { get; set; }
        public Nullable<decimal> ToplamSatis { get; set; }
    }

}

namespace VelteRel.DAL
{
    using EntityFramework.BulkInsert.Extensions;
    using VelteRel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Transactions;
    using System.Reflection;
    using LinqKit;
    using System.Windows.Forms;

    /// <summary>
    /// OdemeTipi is a nullable bool here, while the matching Type in Vw_Bankalar is a nullable int,
    /// so Prosess does not copy one into the other.
    /// </summary>
    public class Vw_Kasalar
    {
        public int LogicalRef { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public Nullable<bool> OdemeTipi { get; set; }
        public Nullable<decimal> Giris { get; set; }
        public Nullable<decimal> Cikis { get; set; }
        public Nullable<decimal> Bakiye { get; set; }
    }

}
