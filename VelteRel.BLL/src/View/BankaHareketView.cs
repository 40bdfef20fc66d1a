/*
 * Builds flat BankaHareket rows from MX_001_BANKLINE records. It loads untracked rows through
 * BllBankaHareketleri with bank, card and kasa included, then maps each row with readable Sign and
 * IslemTuru labels.
 */
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VelteRel.BLL.View
{
    public class BankaHareketView
    {
        /// <summary>
        /// A null filter is passed straight on to GetAll_AsNoTracking, and each Sign and IslemTuru
        /// value must match a member of its enum or First throws.
        /// </summary>
        public List<DAL.View.BankaHareket> TumListe(Expression<Func<MX_001_BANKLINE, bool>> filter = null)
        {


            // The bank is read without a null check, so each row needs MX_001_Bank loaded, while a
            // missing card or kasa only leaves Definition_ or KasaAdi null.
            List<DAL.View.BankaHareket> hareket = new BllBankaHareketleri().GetAll_AsNoTracking(filter, null, a => a.MX_001_Bank, a => a.MX_001_CLCARD, a => a.MX_001_Kasa).Select(p => new DAL.View.BankaHareket()
            {
                BankaAdi = p.MX_001_Bank.Name,
                BankaRef = p.BankRef,
                BelgeNo = p.BelgeNo,
                CariRef = p.CardRef,
                Definition_ = p.MX_001_CLCARD?.Definition_,
                IslemTarihi = p.IslemTarihi,
                IslemTuru = p.IslemTuru,
                KasaAdi = p.MX_001_Kasa?.Name,
                KasaRef = p.KasaRef,
                HareketLogicalRef = p.LogicalRef,
                Sign = p.Sign,
                SignAdi = MyEnum.StringValue(MyEnum.EnumToList<VelteRel.DAL.Enums.Sign>().First(a => (int)a == p.Sign)),
                SlsMan = p.SlsMan,
                Text = p.Text,
                Tutar = p.Tutar,
                IslemTuruAdi = MyEnum.StringValue(MyEnum.EnumToList<BankaHareketIslemTuru>().First(a => (int)a == p.IslemTuru))

            }).ToList();
            return hareket;
        }
    }
}
