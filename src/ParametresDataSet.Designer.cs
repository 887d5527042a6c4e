using System.Data.OleDb;

namespace WelroTro {
    
    /// <summary>
    /// The bases known to the taxi software: table Taxis of Parametres.mdb.
    /// </summary>
    public partial class ParametresDataSet : System.Data.DataSet {
        
        private TaxisDataTable tableTaxis;
        
        public ParametresDataSet() {
            this.DataSetName = "ParametresDataSet";
            this.tableTaxis = new TaxisDataTable();
            this.Tables.Add(this.tableTaxis);
        }
        
        public TaxisDataTable Taxis {
            get {
                return this.tableTaxis;
            }
        }
        
        public partial class TaxisDataTable : System.Data.DataTable {
            
            public TaxisDataTable() : base("Taxis") {
                this.Columns.Add("NomTaxi", typeof(string));
                this.Columns.Add("Chemin", typeof(string));
            }
        }
    }
}

namespace WelroTro.ParametresDataSetTableAdapters {
    
    public partial class TaxisTableAdapter : System.ComponentModel.Component {
        
        public bool ClearBeforeFill { get; set; }
        
        public TaxisTableAdapter() {
            this.ClearBeforeFill = true;
        }
        
        public virtual int Fill(ParametresDataSet.TaxisDataTable dataTable) {
            if (this.ClearBeforeFill) {
                dataTable.Clear();
            }
            using (OleDbConnection connection = new OleDbConnection(Properties.Settings.Default.ParametresConnectionString)) {
                OleDbDataAdapter adapter = new OleDbDataAdapter(new OleDbCommand("SELECT NomTaxi, Chemin FROM Taxis", connection));
                return adapter.Fill(dataTable);
            }
        }
    }
}
