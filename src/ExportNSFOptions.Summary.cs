using System.Windows.Forms;
using System.Management;
using Domino;
using BrightIdeasSoftware;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Win32;
using Aspose.Email.Mapi;
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable IDE0059 // Unnecessary assignment of a value
namespace ObriDex
{
    public partial class ExportNSFOptions : System.Windows.Forms.Form 
    {
        /// <summary>
        /// It writes form controls, so a caller on another thread must marshal it to the thread
        /// that owns the form. The three
        /// exporters add their view's row to the list through it.
        /// </summary>
        private void AddSummaryRow() 
        {
            // With no current row set, nothing is added, refreshed or scrolled.
            if (currentLogProgress != null)
            {
                // The row is added before RefreshObject, which redraws only an object the list
                // already holds.
                utmSummary.AddObject(currentLogProgress);
                utmSummary.RefreshObject(currentLogProgress);
                // After the add the count is at least 1, so the index is never negative. For
                // example, with 5 rows it scrolls to index 4, the row just added.
                utmSummary.EnsureVisible(utmSummary.GetItemCount() - 1);
            }
        }
    }
}
