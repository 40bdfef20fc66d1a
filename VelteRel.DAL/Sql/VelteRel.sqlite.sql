-- VelteRel database schema for SQLite: every table and view of the VelteRelEntities model, run on a new database file
-- (the tests' fixture does this; MConfigClass.SqlServer then names the file). Column types follow the model's ssdl.
CREATE TABLE MX_001_Aciklamalar (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  Type int,
  Name nvarchar
);
CREATE TABLE MX_001_Bank (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  Code nvarchar,
  Name nvarchar,
  Type int,
  HesapNo nvarchar
);
CREATE TABLE MX_001_BANKLINE (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  BankRef int REFERENCES MX_001_Bank(LogicalRef),
  IslemTuru int,
  CardRef int REFERENCES MX_001_CLCARD(LogicalRef),
  BelgeNo nvarchar,
  KasaRef int REFERENCES MX_001_Kasa(LogicalRef),
  SlsMan nvarchar,
  Text nvarchar,
  IslemTarihi datetime,
  Sign tinyint,
  Tutar decimal(18,2)
);
CREATE TABLE MX_001_BARCODE (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  ItemsRef int REFERENCES MX_001_ITEMS(LogicalRef),
  Barcode nvarchar
);
CREATE TABLE MX_001_Birim (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  BirimName nvarchar
);
CREATE TABLE MX_001_Categories (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  CategoriName nvarchar,
  Sort int,
  BackGround nvarchar,
  ForeGround nvarchar,
  DokunmatikMi bit
);
CREATE TABLE MX_001_CEKSENETLER (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  CekSenetNo nvarchar,
  CekmiSenetmi int,
  AlinmaTarihi datetime,
  VadeTarihi datetime,
  ClientRef int,
  Banka nvarchar,
  HesapNo nvarchar,
  Iban nvarchar,
  Tutar decimal(18,2),
  TahsilBanka int,
  SonDurum int,
  CekSenetAsilSahibi nvarchar,
  CekinBankasi nvarchar,
  BakiyeEtkilesinmi bit
);
CREATE TABLE MX_001_CLCARD (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  Code nvarchar,
  Definition_ nvarchar,
  Addr1 nvarchar,
  Addr2 nvarchar,
  Country nvarchar,
  Email nvarchar,
  Ilgili nvarchar,
  TaxOf nvarchar,
  TaxNumber nvarchar,
  TelNumber nvarchar,
  GsmNumber nvarchar,
  Image blob,
  Text nvarchar,
  PuanCardNumber nvarchar,
  SmsHaber bit,
  GrupRef int REFERENCES MX_CLCARDGRUP(LogicalRef),
  RiskLimiti decimal(18,2),
  Password nvarchar
);
CREATE TABLE MX_001_CLFLINE (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  CLCardRef int REFERENCES MX_001_CLCARD(LogicalRef),
  IslemCode nvarchar,
  IslemTuru tinyint,
  Sign tinyint,
  Tutar decimal(18,2),
  SlsMan nvarchar,
  Text nvarchar,
  KsCardRef int REFERENCES MX_001_KSLINES(LogicalRef),
  IslemTarihi datetime
);
CREATE TABLE MX_001_INVOICE (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  CardRef int REFERENCES MX_001_CLCARD(LogicalRef),
  BelgeNo nvarchar,
  SatisTarihi datetime,
  VadeTarihi datetime,
  Text nvarchar,
  BelgeTuru int,
  Toplam decimal(18,2),
  IskontoOran decimal(18,2),
  IskontoTutar decimal(18,2),
  FaturaIskontoTutar decimal(18,2),
  AraToplam decimal(18,2),
  Kdv decimal(18,2),
  NetToplam decimal(18,2),
  SlsMan nvarchar,
  DepoKodu int,
  KasaRef int REFERENCES MX_001_Kasa(LogicalRef),
  ParcaliOdemeMi bit
);
CREATE TABLE MX_001_ITEMS (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  ParentId int,
  Code nvarchar,
  Name nvarchar,
  Barcode1 nvarchar,
  Barcode2 nvarchar,
  Vat int,
  CategoriId int REFERENCES MX_001_Categories(LogicalRef),
  MarkId int REFERENCES MX_001_Mark(LogicalRef),
  VatGrupId int REFERENCES MX_001_VatGroup(LogicalRef),
  Price1 decimal(18,2),
  Price2 decimal(18,2),
  Price3 decimal(18,2),
  Price4 decimal(18,2),
  Status bit,
  WebStatus bit,
  BirimId int REFERENCES MX_001_Birim(LogicalRef),
  AltBirimId1 int,
  AltBirimId2 int,
  AltBirimId3 int,
  AltBirimCarpan1 float,
  AltBirimCarpan2 float,
  AltBirimCarpan3 float,
  MenseiId int,
  Image1 nvarchar,
  Image2 nvarchar,
  IsTerazi bit,
  PLU bit,
  FiyatDegisimTarihi datetime,
  MaximumSeviye int,
  MinumumSeviye int,
  Hit int,
  EkranSiraNo int,
  Entegrasyon bit,
  Guncellendi bit,
  AnaBirimFiyat decimal(18,2)
);
CREATE TABLE MX_001_Kasa (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  Code nvarchar,
  Name nvarchar,
  OdemeTipi bit,
  YazarKasaIndex nvarchar
);
CREATE TABLE MX_001_KSLINES (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  KasaRef int REFERENCES MX_001_Kasa(LogicalRef),
  BelgeNo nvarchar,
  IslemTuru int,
  Sign tinyint,
  CardRef int REFERENCES MX_001_CLCARD(LogicalRef),
  Tutar decimal(18,2),
  SlsMan nvarchar,
  IslemTarihi datetime,
  Text nvarchar,
  AciklamaRef int REFERENCES MX_001_Aciklamalar(LogicalRef)
);
CREATE TABLE MX_001_LOG (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  IslemTuru int,
  IslemTarihSaati datetime,
  SlsMan nvarchar,
  Aciklama nvarchar,
  Tutar decimal(18,2),
  Object nvarchar
);
CREATE TABLE MX_001_Mark (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  MarkName nvarchar
);
CREATE TABLE MX_001_Mensei (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  Mensei nvarchar
);
CREATE TABLE MX_001_ORFICHE (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  CardRef int REFERENCES MX_001_CLCARD(LogicalRef),
  BelgeNo nvarchar,
  SiparisTarihi datetime,
  VadeTarihi datetime,
  Text nvarchar,
  BelgeTuru int,
  Toplam decimal(18,2),
  IskontoOran decimal(18,2),
  IskontoTutar decimal(18,2),
  FaturaIskontoTutar decimal(18,2),
  AraToplam decimal(18,2),
  Kdv decimal(18,2),
  NetToplam decimal(18,2),
  SlsMan nvarchar,
  Status bit,
  InvoiceRef int,
  FaturalanmaTarihi datetime,
  FaturaBelgeNo nvarchar
);
CREATE TABLE MX_001_ORFLINE (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  ItemsRef int REFERENCES MX_001_ITEMS(LogicalRef),
  IslemTarihi datetime,
  IslemTuru int,
  OrficheRef int REFERENCES MX_001_ORFICHE(LogicalRef),
  SatirNo int,
  CLCardRef int REFERENCES MX_001_CLCARD(LogicalRef),
  Miktar decimal(18,2),
  BirimFiyat decimal(18,2),
  IskontoOran1 decimal(18,2),
  IskontoOran2 decimal(18,2),
  IskontoOran3 decimal(18,2),
  IskontoTutar decimal(18,2),
  IskontoluBirimFiyati decimal(18,2),
  AraTutar decimal(18,2),
  Kdv decimal(18,2),
  Tutar decimal(18,2),
  KdvOran decimal(18,2),
  SlsMan nvarchar
);
CREATE TABLE MX_001_Puan (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  CardRef int REFERENCES MX_001_CLCARD(LogicalRef),
  BelgeNo nvarchar,
  IslemTarihi datetime,
  PuanTutar decimal(18,2),
  PuanOran decimal(18,2),
  Sign tinyint,
  SlsMan nvarchar,
  Text nvarchar
);
CREATE TABLE MX_001_Saticilar (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  AdiSoyadi nvarchar,
  Adres nvarchar,
  Referans nvarchar,
  Telefon nvarchar,
  GirisTarihi datetime,
  CikisTarihi datetime,
  Durumu bit,
  PrimOrani float
);
CREATE TABLE MX_001_SLSMAN (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  Sifre nvarchar,
  Name nvarchar,
  Type int
);
CREATE TABLE MX_001_STLINE (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  ItemsRef int REFERENCES MX_001_ITEMS(LogicalRef),
  IslemTarihi datetime,
  IslemTuru int,
  InvoiceRef int REFERENCES MX_001_INVOICE(LogicalRef),
  SatirNo int,
  CLCardRef int REFERENCES MX_001_CLCARD(LogicalRef),
  DepoKodu int,
  Miktar decimal(18,2),
  BirimFiyat decimal(18,2),
  IskontoOran1 decimal(18,2),
  IskontoOran2 decimal(18,2),
  IskontoOran3 decimal(18,2),
  IskontoTutar decimal(18,2),
  IskontoluBirimFiyati decimal(18,2),
  AraTutar decimal(18,2),
  Kdv decimal(18,2),
  Tutar decimal(18,2),
  KdvOran decimal(18,2),
  SlsMan nvarchar,
  Sign tinyint,
  SaticiRef int REFERENCES MX_001_Saticilar(LogicalRef),
  Maliyet decimal(18,2),
  NetFiyat decimal(18,2)
);
CREATE TABLE MX_001_VatGroup (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  VatName nvarchar,
  VatBarcode nvarchar
);
CREATE TABLE MX_BarkodSablon (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  SablonAdi nvarchar,
  Sablon nvarchar
);
CREATE TABLE MX_CLCARDGRUP (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  Adi nvarchar
);
CREATE TABLE MX_Parameters (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  PesinSatisHesabi int,
  OnTanimKasa int,
  FirmaAdi nvarchar,
  FirmaTelefonu nvarchar,
  FirmaAdres nvarchar,
  FirmaEmail nvarchar,
  FirmaWeb nvarchar,
  FirmaVD nvarchar,
  FirmaVN nvarchar,
  DefaultSatisAlani int,
  FisAciklama nvarchar,
  SaticiDanismaniTakip bit,
  PuanOrani decimal(18,2),
  BarkodlamaNo bigint,
  SmsKullaniciAdi nvarchar,
  SmsSifre nvarchar,
  SmsGorunenAd nvarchar,
  SatisSonrasiCariEkleme bit,
  SatisSirasindaStokMiktari bit,
  RiskAsimiKontrol int,
  KasiyerCariTahsilatiYapsinMi bit,
  TeraziTuru nvarchar,
  HitKontrol bit,
  PLUFiyatGoster bit,
  SatisUrunGrupla bit,
  AlisFiyatiniSonSatinalmadanAl bit,
  KasiyerStokGirsinMi bit,
  KasiyerFiyatDegistirsinMi bit,
  KasiyerVeresiyeSatsinMi bit,
  GununTarihi datetime,
  FisNumarasiGoster bit,
  SiraNo int,
  TeraziGoster bit
);
CREATE TABLE MX_RafEtiketiListesi (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  ItemsRef int
);
CREATE TABLE MX_SmsSablon (
  LogicalRef INTEGER PRIMARY KEY AUTOINCREMENT,
  SablonAdi nvarchar,
  Sablon nvarchar
);
CREATE TABLE sysdiagrams (
  name nvarchar,
  principal_id int NOT NULL,
  diagram_id INTEGER PRIMARY KEY AUTOINCREMENT,
  version int,
  definition blob
);
CREATE TABLE MX_001_BarTerazi (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  TeraziBasKodu int,
  AgirlikTuru int
);
-- Views. Signs: 1 = Giriş (stock in, cash/bank in, customer debit, points earned), 0 = Çıkış.
CREATE VIEW Vw_Cariler AS
SELECT c.LogicalRef, c.Code, c.Definition_, c.Addr1, c.Addr2, c.Country, c.Email, c.Ilgili, c.TaxOf, c.TaxNumber, c.TelNumber,
  c.GsmNumber, c.Image, c.Text, c.PuanCardNumber, IFNULL(c.SmsHaber, 0) AS SmsHaber, c.GrupRef, c.RiskLimiti, c.Password,
  IFNULL(h.Borcu, 0) AS Borcu, IFNULL(h.Alacagi, 0) AS Alacagi, IFNULL(h.Borcu, 0) - IFNULL(h.Alacagi, 0) AS Bakiyesi,
  IFNULL(p.Kazanilan, 0) AS KazanilanPuan, IFNULL(p.Harcanan, 0) AS HarcananPuan, IFNULL(p.Kazanilan, 0) - IFNULL(p.Harcanan, 0) AS KalanPuan
FROM MX_001_CLCARD c
LEFT JOIN (SELECT CLCardRef, SUM(CASE WHEN Sign = 1 THEN Tutar ELSE 0 END) AS Borcu, SUM(CASE WHEN Sign = 0 THEN Tutar ELSE 0 END) AS Alacagi
           FROM MX_001_CLFLINE GROUP BY CLCardRef) h ON h.CLCardRef = c.LogicalRef
LEFT JOIN (SELECT CardRef, SUM(CASE WHEN Sign = 1 THEN PuanTutar ELSE 0 END) AS Kazanilan, SUM(CASE WHEN Sign = 0 THEN PuanTutar ELSE 0 END) AS Harcanan
           FROM MX_001_Puan GROUP BY CardRef) p ON p.CardRef = c.LogicalRef;

CREATE VIEW Vw_Kasalar AS
SELECT k.LogicalRef, k.Code, k.Name, k.OdemeTipi, IFNULL(h.Giris, 0) AS Giris, IFNULL(h.Cikis, 0) AS Cikis, IFNULL(h.Giris, 0) - IFNULL(h.Cikis, 0) AS Bakiye
FROM MX_001_Kasa k
LEFT JOIN (SELECT KasaRef, SUM(CASE WHEN Sign = 1 THEN Tutar ELSE 0 END) AS Giris, SUM(CASE WHEN Sign = 0 THEN Tutar ELSE 0 END) AS Cikis
           FROM MX_001_KSLINES GROUP BY KasaRef) h ON h.KasaRef = k.LogicalRef;

CREATE VIEW Vw_Bankalar AS
SELECT b.LogicalRef, b.Code, b.Name, b.Type, b.HesapNo, IFNULL(h.Giris, 0) AS Giris, IFNULL(h.Cikis, 0) AS Cikis, IFNULL(h.Giris, 0) - IFNULL(h.Cikis, 0) AS Bakiye
FROM MX_001_Bank b
LEFT JOIN (SELECT BankRef, SUM(CASE WHEN Sign = 1 THEN Tutar ELSE 0 END) AS Giris, SUM(CASE WHEN Sign = 0 THEN Tutar ELSE 0 END) AS Cikis
           FROM MX_001_BANKLINE GROUP BY BankRef) h ON h.BankRef = b.LogicalRef;

CREATE VIEW Vw_CekSenet AS
SELECT s.id, s.CekSenetNo, s.CekmiSenetmi,
  CASE s.CekmiSenetmi WHEN 1 THEN 'Alınan Çek' WHEN 2 THEN 'Alınan Senet' WHEN 3 THEN 'Verilen Çek' WHEN 4 THEN 'Verilen Senet' END AS CekSenetTur,
  s.AlinmaTarihi, s.VadeTarihi, s.ClientRef, s.Banka, s.HesapNo, s.Iban, s.Tutar, s.TahsilBanka, s.SonDurum,
  CASE s.SonDurum WHEN 1 THEN 'Portföyde' END AS SonDurumu,
  s.CekSenetAsilSahibi, s.CekinBankasi, s.BakiyeEtkilesinmi, c.Definition_
FROM MX_001_CEKSENETLER s LEFT JOIN MX_001_CLCARD c ON c.LogicalRef = s.ClientRef;

-- Stock cards with quantities in (Sign 1), out (Sign 0) and on hand; purchase value at the last purchase price.
CREATE VIEW Vw_Stoklar AS
SELECT i.LogicalRef, i.Code, i.Name, i.ParentId, i.Barcode1, i.Barcode2, i.Vat, i.CategoriId, i.MarkId, i.VatGrupId,
  IFNULL(i.Price1, 0) AS Price1, IFNULL(i.Price2, 0) AS Price2, IFNULL(i.Price3, 0) AS Price3, IFNULL(i.Price4, 0) AS Price4,
  i.Status, i.WebStatus, i.BirimId, i.Image1, i.Image2, i.IsTerazi, i.PLU, i.FiyatDegisimTarihi,
  i.AltBirimCarpan1, i.AltBirimCarpan2, i.AltBirimCarpan3, i.AltBirimId1, i.AltBirimId2, i.AltBirimId3, i.AnaBirimFiyat, i.MenseiId,
  m.Mensei, a1.BirimName AS altBirim1, a2.BirimName AS altBirim2, a3.BirimName AS altBirim3,
  IFNULL(i.MaximumSeviye, 0) AS MaximumSeviye, IFNULL(i.MinumumSeviye, 0) AS MinumumSeviye, IFNULL(i.Hit, 0) AS Hit, IFNULL(i.EkranSiraNo, 0) AS EkranSiraNo,
  k.CategoriName AS KategoriAdi, b.BirimName AS BirimAdi, mk.MarkName AS MarkaAdi,
  IFNULL(h.Giren, 0) AS Giren, IFNULL(h.Cikan, 0) AS Cikan, IFNULL(h.Giren, 0) - IFNULL(h.Cikan, 0) AS Kalan,
  (IFNULL(h.Giren, 0) - IFNULL(h.Cikan, 0)) * IFNULL(sa.BirimFiyat, 0) AS SatinalmaEnvanteri,
  (IFNULL(h.Giren, 0) - IFNULL(h.Cikan, 0)) * IFNULL(i.Price1, 0) AS SatisEnvanteri,
  h.SatinAlmaTarihi, CAST(julianday('now', 'localtime') - julianday(h.SatinAlmaTarihi) AS INTEGER) AS SatinAlmaGecenGun,
  h.SatisTarihi, CAST(julianday('now', 'localtime') - julianday(h.SatisTarihi) AS INTEGER) AS SatisGecenGun,
  i.Entegrasyon, i.Guncellendi
FROM MX_001_ITEMS i
LEFT JOIN (SELECT ItemsRef, SUM(CASE WHEN Sign = 1 THEN Miktar ELSE 0 END) AS Giren, SUM(CASE WHEN Sign = 0 THEN Miktar ELSE 0 END) AS Cikan,
             MAX(CASE WHEN IslemTuru = 2 THEN IslemTarihi END) AS SatinAlmaTarihi, MAX(CASE WHEN IslemTuru = 1 THEN IslemTarihi END) AS SatisTarihi
           FROM MX_001_STLINE GROUP BY ItemsRef) h ON h.ItemsRef = i.LogicalRef
LEFT JOIN MX_001_STLINE sa ON sa.LogicalRef = (SELECT MAX(s.LogicalRef) FROM MX_001_STLINE s WHERE s.ItemsRef = i.LogicalRef AND s.IslemTuru = 2)
LEFT JOIN MX_001_Mensei m ON m.LogicalRef = i.MenseiId
LEFT JOIN MX_001_Birim a1 ON a1.LogicalRef = i.AltBirimId1
LEFT JOIN MX_001_Birim a2 ON a2.LogicalRef = i.AltBirimId2
LEFT JOIN MX_001_Birim a3 ON a3.LogicalRef = i.AltBirimId3
LEFT JOIN MX_001_Categories k ON k.LogicalRef = i.CategoriId
LEFT JOIN MX_001_Birim b ON b.LogicalRef = i.BirimId
LEFT JOIN MX_001_Mark mk ON mk.LogicalRef = i.MarkId;

-- FN_KAR_HESAPLA's result per card: last purchase price against Price1 for the quantity on hand.
CREATE VIEW Vw_Stoklar_Fiyat_Analizi AS
SELECT s.LogicalRef, s.Code, s.Name, s.Barcode1, s.Barcode2, s.Vat, s.CategoriId, s.MarkId, s.VatGrupId, s.Price1, s.Price2, s.Price3, s.Price4,
  s.Status, s.WebStatus, s.BirimId, s.Image1, s.Image2, s.IsTerazi, s.PLU, s.FiyatDegisimTarihi, s.MaximumSeviye, s.MinumumSeviye, s.Hit, s.EkranSiraNo,
  s.KategoriAdi, s.BirimAdi, s.MarkaAdi, s.Giren, s.Cikan, s.Kalan, s.SatinalmaEnvanteri, s.SatisEnvanteri,
  s.SatinAlmaTarihi, s.SatinAlmaGecenGun, s.SatisTarihi, s.SatisGecenGun, s.Entegrasyon, s.Guncellendi,
  CASE WHEN IFNULL(sa.BirimFiyat, 0) = 0 THEN NULL ELSE ROUND((s.Price1 - sa.BirimFiyat) * 100.0 / sa.BirimFiyat, 2) END AS KAR_ORANI,
  ROUND((s.Price1 - IFNULL(sa.BirimFiyat, 0)) * s.Kalan, 2) AS KAR_TUTARI
FROM Vw_Stoklar s
LEFT JOIN MX_001_STLINE sa ON sa.LogicalRef = (SELECT MAX(x.LogicalRef) FROM MX_001_STLINE x WHERE x.ItemsRef = s.LogicalRef AND x.IslemTuru = 2);

CREATE VIEW Vw_analiz_StokHareket AS
SELECT h.LogicalRef, i.Name, h.ItemsRef, k.CategoriName AS KategoriAdi, b.BirimName AS BirimAdi, mk.MarkName AS MarkaAdi, h.IslemTuru,
  CASE h.IslemTuru WHEN 1 THEN 'Satış' WHEN 2 THEN 'Alış' WHEN 3 THEN 'İade' WHEN 4 THEN 'Sayım Sonucu Girilen' WHEN 5 THEN 'Sayım Sonucu Çıkan'
    WHEN 6 THEN 'Devir' WHEN 7 THEN 'Doğrudan Giriş' END AS IslemTuruAdi,
  h.InvoiceRef, h.SatirNo, h.CLCardRef, c.Definition_, h.DepoKodu, h.Miktar, h.BirimFiyat, h.IskontoOran1, h.IskontoOran2, h.IskontoOran3,
  h.IskontoTutar, h.IskontoluBirimFiyati, h.AraTutar, h.Kdv, h.Tutar, h.KdvOran, h.SlsMan, h.Sign, h.SaticiRef, h.Maliyet, h.NetFiyat,
  CAST(strftime('%d', h.IslemTarihi) AS INTEGER) AS CariHareketIslemTarihiGun, CAST(strftime('%m', h.IslemTarihi) AS INTEGER) AS CariHareketIslemTarihiAy,
  CAST(strftime('%Y', h.IslemTarihi) AS INTEGER) AS CariHareketIslemTarihiYil, h.IslemTarihi AS StokHareketIslemTarihi
FROM MX_001_STLINE h
LEFT JOIN MX_001_ITEMS i ON i.LogicalRef = h.ItemsRef
LEFT JOIN MX_001_Categories k ON k.LogicalRef = i.CategoriId
LEFT JOIN MX_001_Birim b ON b.LogicalRef = i.BirimId
LEFT JOIN MX_001_Mark mk ON mk.LogicalRef = i.MarkId
LEFT JOIN MX_001_CLCARD c ON c.LogicalRef = h.CLCardRef;

CREATE VIEW Vw_analiz_KasaHareket AS
SELECT h.LogicalRef, h.KasaRef, h.BelgeNo, h.IslemTuru, CASE h.Sign WHEN 1 THEN 'Giriş' WHEN 0 THEN 'Çıkış' END AS Satirtipi,
  h.CardRef, c.Definition_, h.Tutar, h.SlsMan,
  CAST(strftime('%d', h.IslemTarihi) AS INTEGER) AS KasaHareketIslemTarihiGun, CAST(strftime('%m', h.IslemTarihi) AS INTEGER) AS KasaHareketIslemTarihiAy,
  CAST(strftime('%Y', h.IslemTarihi) AS INTEGER) AS KasaHareketIslemTarihiYil, h.IslemTarihi, h.Text, h.AciklamaRef, k.Name
FROM MX_001_KSLINES h
LEFT JOIN MX_001_Kasa k ON k.LogicalRef = h.KasaRef
LEFT JOIN MX_001_CLCARD c ON c.LogicalRef = h.CardRef;

CREATE VIEW Vw_analiz_BankaHareket AS
SELECT h.LogicalRef, h.BankRef, b.Name,
  CASE h.IslemTuru WHEN 1 THEN 'Banka Yatan' WHEN 2 THEN 'Bankadan Çekilen' WHEN 3 THEN 'Bankalar Arası Virman' WHEN 4 THEN 'Giden Havale/EFT'
    WHEN 5 THEN 'Gelen Havale/EFT' WHEN 6 THEN 'Devir işlemi' END AS IslemTuruAdi,
  h.CardRef, h.BelgeNo, h.KasaRef, h.SlsMan, h.Text,
  CAST(strftime('%d', h.IslemTarihi) AS INTEGER) AS BankaHareketIslemTarihiGun, CAST(strftime('%m', h.IslemTarihi) AS INTEGER) AS BankaHareketIslemTarihiAy,
  CAST(strftime('%Y', h.IslemTarihi) AS INTEGER) AS BankaHareketIslemTarihiYil, h.IslemTarihi,
  CASE h.Sign WHEN 1 THEN 'Giriş' WHEN 0 THEN 'Çıkış' END AS Satirtipi, h.Tutar
FROM MX_001_BANKLINE h LEFT JOIN MX_001_Bank b ON b.LogicalRef = h.BankRef;

CREATE VIEW Vw_analiz_CariHareket AS
SELECT c.LogicalRef, c.Code, c.Definition_, c.Addr1, c.Country, c.Email, c.TelNumber, c.GsmNumber, c.GrupRef, c.RiskLimiti,
  c.Borcu, c.Alacagi, c.Bakiyesi, c.KazanilanPuan, c.HarcananPuan, c.KalanPuan, h.IslemCode, h.LogicalRef AS CariHareketID,
  CASE h.IslemTuru WHEN 1 THEN 'Borç Dekontu' WHEN 2 THEN 'Alacak Dekontu' WHEN 3 THEN 'Nakit Ödeme' WHEN 4 THEN 'Nakit Tahsilat'
    WHEN 5 THEN 'Gelen Havale/EFT' WHEN 6 THEN 'Giden Havale/EFT' WHEN 7 THEN 'Kredi Kartı' WHEN 8 THEN 'Cari Virman'
    WHEN 9 THEN 'Çek Senet Ödemesi' WHEN 10 THEN 'Çek Senet Tahsilatı' WHEN 11 THEN 'Mal Alım' WHEN 12 THEN 'Perakende Satış'
    WHEN 13 THEN 'Toptan Satış' WHEN 14 THEN 'AlinanCek' WHEN 15 THEN 'AlinanSenet' WHEN 16 THEN 'VerilenCek' WHEN 17 THEN 'VerilenSenet' END AS CariHareketIslemTuru,
  CASE h.Sign WHEN 1 THEN 'Giriş' WHEN 0 THEN 'Çıkış' END AS Satirtipi,
  CASE ks.IslemTuru WHEN 1 THEN 'Kasa Açılış' WHEN 2 THEN 'Kasa Açığı' WHEN 3 THEN 'Kasa Fazlası' WHEN 4 THEN 'Nakit Tahsilat' WHEN 5 THEN 'Nakit Ödeme'
    WHEN 6 THEN 'Bankaya Yatan' WHEN 7 THEN 'Bankadan Çekilen' WHEN 8 THEN 'Çek Senet Tahsili' WHEN 9 THEN 'Çek Senet Ödemesi'
    WHEN 10 THEN 'Genel Gelir' WHEN 11 THEN 'Genel Gider' WHEN 12 THEN 'Kasalar Arası Virman' END AS KasaIslemTuru,
  h.Tutar AS CariHareketTutar, h.SlsMan AS CariHareketSlsMan, CAST(strftime('%d', h.IslemTarihi) AS INTEGER) AS CariHareketIslemTarihiGun,
  strftime('%m', h.IslemTarihi) AS CariHareketIslemTarihiAy, CAST(strftime('%Y', h.IslemTarihi) AS INTEGER) AS CariHareketIslemTarihiYil,
  g.Adi AS CariGroupAdi, h.IslemTarihi AS CariHareketIslemTarihi
FROM Vw_Cariler c
LEFT JOIN MX_001_CLFLINE h ON h.CLCardRef = c.LogicalRef
LEFT JOIN MX_001_KSLINES ks ON ks.LogicalRef = h.KsCardRef
LEFT JOIN MX_CLCARDGRUP g ON g.LogicalRef = c.GrupRef;

-- Sales (invoice kinds 1 Perakende Satış Fişi, 2 Satış Faturası) by day and by month.
CREATE VIEW Vw_Gunluk_Satis_Raporu AS
SELECT ROW_NUMBER() OVER (ORDER BY Yil, AyNo, Gun) AS PK_ID, Gun,
  CASE AyNo WHEN 1 THEN 'Ocak' WHEN 2 THEN 'Şubat' WHEN 3 THEN 'Mart' WHEN 4 THEN 'Nisan' WHEN 5 THEN 'Mayıs' WHEN 6 THEN 'Haziran'
    WHEN 7 THEN 'Temmuz' WHEN 8 THEN 'Ağustos' WHEN 9 THEN 'Eylül' WHEN 10 THEN 'Ekim' WHEN 11 THEN 'Kasım' WHEN 12 THEN 'Aralık' END AS Ay,
  Yil, ToplamSatis
FROM (SELECT CAST(strftime('%d', SatisTarihi) AS INTEGER) AS Gun, CAST(strftime('%m', SatisTarihi) AS INTEGER) AS AyNo,
        CAST(strftime('%Y', SatisTarihi) AS INTEGER) AS Yil, SUM(NetToplam) AS ToplamSatis
      FROM MX_001_INVOICE WHERE BelgeTuru IN (1, 2) GROUP BY 3, 2, 1);

CREATE VIEW Vw_Aylik_Satis_Raporu AS
SELECT ROW_NUMBER() OVER (ORDER BY Yil, AyNo) AS PK_ID,
  CASE AyNo WHEN 1 THEN 'Ocak' WHEN 2 THEN 'Şubat' WHEN 3 THEN 'Mart' WHEN 4 THEN 'Nisan' WHEN 5 THEN 'Mayıs' WHEN 6 THEN 'Haziran'
    WHEN 7 THEN 'Temmuz' WHEN 8 THEN 'Ağustos' WHEN 9 THEN 'Eylül' WHEN 10 THEN 'Ekim' WHEN 11 THEN 'Kasım' WHEN 12 THEN 'Aralık' END AS Ay,
  Yil, ToplamSatis
FROM (SELECT CAST(strftime('%m', SatisTarihi) AS INTEGER) AS AyNo, CAST(strftime('%Y', SatisTarihi) AS INTEGER) AS Yil, SUM(NetToplam) AS ToplamSatis
      FROM MX_001_INVOICE WHERE BelgeTuru IN (1, 2) GROUP BY 2, 1);

-- One row: customer balances (Alacak = what customers owe, Borç = what is owed to them), cash, bank, stock values,
-- count differences (stock kinds 4/5), general income/expense (cash kinds 10/11) and points.
CREATE VIEW Vw_Durum_Rapor AS
SELECT 1 AS PK_ID, c.AlacakToplam, c.BorcToplam, c.AlacakToplam - c.BorcToplam AS AlacakSonrasiBorc,
  k.Giris AS KasaGiren, k.Cikis AS Kasacikan, k.Giris - k.Cikis AS KasaBakiye, b.Giris AS BankaGiren, b.Cikis AS BankaCikan, b.Giris - b.Cikis AS BankaBakiye,
  s.satinalmaenvanteri, s.satisenvanteri, st.SayimEksigi, st.SayimFazlasi, k.Gider, k.Gelir, c.KazanilanPuan, c.HarcananPuan, c.KazanilanPuan - c.HarcananPuan AS KalanPuan
FROM (SELECT IFNULL(SUM(CASE WHEN Bakiyesi > 0 THEN Bakiyesi ELSE 0 END), 0) AS AlacakToplam, IFNULL(SUM(CASE WHEN Bakiyesi < 0 THEN -Bakiyesi ELSE 0 END), 0) AS BorcToplam,
        IFNULL(SUM(KazanilanPuan), 0) AS KazanilanPuan, IFNULL(SUM(HarcananPuan), 0) AS HarcananPuan FROM Vw_Cariler) c,
     (SELECT IFNULL(SUM(CASE WHEN Sign = 1 THEN Tutar ELSE 0 END), 0) AS Giris, IFNULL(SUM(CASE WHEN Sign = 0 THEN Tutar ELSE 0 END), 0) AS Cikis,
        IFNULL(SUM(CASE WHEN IslemTuru = 11 THEN Tutar ELSE 0 END), 0) AS Gider, IFNULL(SUM(CASE WHEN IslemTuru = 10 THEN Tutar ELSE 0 END), 0) AS Gelir FROM MX_001_KSLINES) k,
     (SELECT IFNULL(SUM(CASE WHEN Sign = 1 THEN Tutar ELSE 0 END), 0) AS Giris, IFNULL(SUM(CASE WHEN Sign = 0 THEN Tutar ELSE 0 END), 0) AS Cikis FROM MX_001_BANKLINE) b,
     (SELECT IFNULL(SUM(SatinalmaEnvanteri), 0) AS satinalmaenvanteri, IFNULL(SUM(SatisEnvanteri), 0) AS satisenvanteri FROM Vw_Stoklar) s,
     (SELECT IFNULL(SUM(CASE WHEN IslemTuru = 5 THEN Tutar ELSE 0 END), 0) AS SayimEksigi, IFNULL(SUM(CASE WHEN IslemTuru = 4 THEN Tutar ELSE 0 END), 0) AS SayimFazlasi FROM MX_001_STLINE) st;
