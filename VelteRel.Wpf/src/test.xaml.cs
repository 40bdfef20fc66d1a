/*
 * On load, a window fetches stock view rows whose Name contains a fixed text and sorts them by
 * name. The query runs off the UI thread, with a loading panel shown meanwhile, and the result is
 * then bound to a grid. Cell edits in the grid are gathered into a list that holds each edited row
 * once, matched by LogicalRef. Two small holder classes pair a name with a list of phone entries.
 */
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using LinqKit;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Linq.Expressions;

namespace VelteRel.Wpf
{
    public partial class test : Window
    {
        List<Vw_Stoklar> genelliste = new List<Vw_Stoklar>();
        Expression<Func<Vw_Stoklar, bool>> predicate = PredicateBuilder.True<Vw_Stoklar>();

        public test()
        {
            InitializeComponent();
            Loaded += Test_Loaded;
        }

        private async void ListeDoldur(bool sonsatiragitsinmi=true)
        {
            // The predicate is reset to True on every call so that filters don't pile up across
            // refreshes; True combined with And leaves just the Name filter.
            predicate = PredicateBuilder.True<Vw_Stoklar>();
            string name = "Elma sirke";
            predicate = predicate.And(a => a.Name.Contains(name));

            Genel.LoadingPanelOpen();
            // The query runs on a pool thread, and await resumes on the UI thread, so the grid can
            // be updated directly afterwards.
            await Task.Factory.StartNew(() => genelliste = new Bll_Vw_Stoklar().GetAll_AsNoTracking(predicate).OrderBy(x=>x.Name).ToList());
            Genel.LoadingPanelClose();

            grid.ItemsSource = genelliste;
            grid.RefreshData();
        }

        private void Test_Loaded(object sender, RoutedEventArgs e)
        {
            ListeDoldur();
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
        }

        private void table_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var row = (grid.GetRow(e.RowHandle) as Vw_Stoklar);

            if (row != null)
            {
                // A row is added only when no entry with its LogicalRef is in the list yet, so
                // repeated edits to one row leave a single entry.
                Vw_Stoklar varolan = GuncellenenListe.FirstOrDefault(a => a.LogicalRef == row.LogicalRef);

                if (varolan == null)
                {
                    GuncellenenListe.Add(row);
                }
                else
                    varolan = row;
            }
        }

        /// <summary>
        /// Rows edited in the grid since the list was filled.
        /// </summary>
        List<Vw_Stoklar> GuncellenenListe = new List<Vw_Stoklar>();
        private void GuncellemeListeKontrol()
        {
            if (GuncellenenListe.Count > 0)
            {

            }
        }
    }

    /// <summary>
    /// Holds a person's name together with a list of phone entries.
    /// </summary>
    public class TestClass
    {
        private string adisoyadi;
        private List<deneme> telefonlistesi;
        public string AdiSoyadi
        {
            get { return adisoyadi; }
            set { adisoyadi = value; }
        }
        public List<deneme> TelefonListesi
        {
            get { return telefonlistesi; }
            set { telefonlistesi = value; }
        }

    }

    public class deneme
    {
        private string telefon;

        public string Telefon
        {
            get { return telefon; }
            set { telefon = value; }
        }
    }
}
