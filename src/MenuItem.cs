namespace FendaLin.Basic
{
    /// <summary>
    /// Represents a menu item with a merge order.
    /// </summary>
    public class MenuItem : System.Windows.Controls.MenuItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItem"/> class.
        /// </summary>
        public MenuItem()
        {
        }

        /// <summary>
        /// Gets or sets the merge order.
        /// </summary>
        public int MergeOrder { get; set; }
    }
}
