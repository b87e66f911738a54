namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    /// <summary>
    /// Classe di supporto utilizzata nel deserializzatore Json del componente NetworkGrid.js
    /// </summary>
    public class MergedColumnsInfo
    {
        /// <summary>
        /// Tipo della colonna principale della fusione
        /// </summary>
        public ColumnType LeaderColumn { get; set; }

        /// <summary>
        /// Numero di colonne logiche coinvolte nella fusione
        /// </summary>
        public short ColSpan { get; set; }

        /// <summary>
        /// Costruttore
        /// </summary>
        public MergedColumnsInfo()
        {
            // The leader starts as ColumnType.None so a merge with no leader posted stays
            // distinguishable from a real column.
            LeaderColumn = ColumnType.None;
        }
    }
}
