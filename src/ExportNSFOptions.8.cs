using System.Windows.Forms;
using System.Management;
using Domino;
using Paravit;
using Microsoft.Exchange.WebServices.Data;
using Aspose.Email.Outlook.Pst;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using Aspose.Email.Mapi;
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable IDE0059 // Unnecessary assignment of a value
namespace ObriDex
{
    public partial class ExportNSFOptions : System.Windows.Forms.Form 
    {
        /// <summary>
        /// NoInlining keeps each of these methods a separate call frame. Every method here writes
        /// form controls, so a caller on another thread must marshal it to the thread that owns the
        /// form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void wVcPc97kB() 
        {
            // Re-enables the control after a run; nothing in this file disables it again.
            C2WMMluBjm.Enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RR3Q1tmJ7() 
        {
            UNc2I3R4W.Enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void aagcT3N55() 
        {
            Tt962e8Ra.Enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void H6LrwSV3j() 
        {
            W6BqnRhCQ.Enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void noou8Oacv() 
        {
            vfuMKJWEB3.Enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WYSJoOMgo() 
        {
            // Puts the bar back at its start before the next run. This relies on Minimum staying
            // at 0, because a Value below Minimum throws ArgumentOutOfRangeException.
            FmmMt6Vf49.Value = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cCxGVTvMd() 
        {
            // With no current row set, nothing is added, refreshed or scrolled.
            if (jj9MiPRjqW != null)
            {
                // The row is added before RefreshObject, which redraws only an object the list
                // already holds.
                UtgMUQagTe.AddObject(jj9MiPRjqW);
                UtgMUQagTe.RefreshObject(jj9MiPRjqW);
                // After the add the count is at least 1, so the index is never negative. For
                // example, with 5 rows it scrolls to index 4, the row just added.
                UtgMUQagTe.EnsureVisible(UtgMUQagTe.GetItemCount() - 1);
            }
        }

        /// <summary>
        /// Same steps as cCxGVTvMd.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ILBxhDrdJ() 
        {
            if (jj9MiPRjqW != null)
            {
                UtgMUQagTe.AddObject(jj9MiPRjqW);
                UtgMUQagTe.RefreshObject(jj9MiPRjqW);
                UtgMUQagTe.EnsureVisible(UtgMUQagTe.GetItemCount() - 1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QFab6F73K() 
        {
            if (jj9MiPRjqW != null)
            {
                UtgMUQagTe.AddObject(jj9MiPRjqW);
                UtgMUQagTe.RefreshObject(jj9MiPRjqW);
                UtgMUQagTe.EnsureVisible(UtgMUQagTe.GetItemCount() - 1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void STOLmW0vF() 
        {
            if (jj9MiPRjqW != null)
            {
                UtgMUQagTe.AddObject(jj9MiPRjqW);
                UtgMUQagTe.RefreshObject(jj9MiPRjqW);
                UtgMUQagTe.EnsureVisible(UtgMUQagTe.GetItemCount() - 1);
            }
        }

        /// <summary>
        /// Holds the subject shown in the status label. A null subject concatenates as empty text,
        /// so the label then ends after the second piece.
        /// </summary>
        private sealed class a
        {
            public string subject;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public a() 
            {
            }
        }

        /// <summary>
        /// Per-item state shared by cw and cx: the subject holder, the running row number and the
        /// owning form.
        /// </summary>
        private sealed class b
        {
            public a cu;
            public int rowCount;
            public ExportNSFOptions cv;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public b() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void cw()
            {
                // Builds the label as piece 43752, the row number, piece 43786, then the subject.
                // Row 7 with subject "Hi" ends in "7", the second piece, then "Hi". ToString uses
                // the current culture. A null cu throws NullReferenceException here.
                cv.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + cu.subject;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void cx()
            {
                // rowCount must lie within the bar's Minimum and Maximum. Otherwise the assignment
                // throws ArgumentOutOfRangeException, and the row refresh below never runs.
                cv.FmmMt6Vf49.Value = rowCount;
                if (cv.jj9MiPRjqW != null)
                {
                    // Only redraws the existing row; it is not added again.
                    cv.UtgMUQagTe.RefreshObject(cv.jj9MiPRjqW);
                }
            }
        }

        /// <summary>
        /// Uses the same label layout as b.cw, but shows a message path instead of the subject.
        /// </summary>
        private sealed class c
        {
            public b cy;
            public a cz;
            public string msgpath;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public c() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void da()
            {
                cy.cv.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + cy.rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath;
            }
        }

        private sealed class d
        {
            public string subject;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public d() 
            {
            }
        }

        /// <summary>
        /// Same shape as b, paired with d for its subject.
        /// </summary>
        private sealed class f
        {
            public d db;
            public int rowCount;
            public ExportNSFOptions dc;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public f() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void dd()
            {
                dc.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + db.subject;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void de()
            {
                // The same range rule as b.cx applies: Value outside Minimum..Maximum throws
                // before the refresh.
                dc.FmmMt6Vf49.Value = rowCount;
                if (dc.jj9MiPRjqW != null)
                {
                    dc.UtgMUQagTe.RefreshObject(dc.jj9MiPRjqW);
                }
            }
        }

        private sealed class g
        {
            public f df;
            public d dg;
            public string msgpath;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public g() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void dh()
            {
                df.dc.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + df.rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath;
            }
        }

        /// <summary>
        /// Ties a view entry collection to the form so the bar can be sized to it.
        /// </summary>
        private sealed class h
        {
            public NotesViewEntryCollection notesViewCollection;
            public ExportNSFOptions di;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public h() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void dj()
            {
                // The bar's upper bound becomes the entry count. With an empty collection it is 0,
                // so only a Value of 0 is then valid.
                di.FmmMt6Vf49.Maximum = notesViewCollection.Count;
            }
        }

        /// <summary>
        /// Progress step for entries sized by h. It reaches the form through dk, so dk must be set
        /// before dl runs.
        /// </summary>
        private sealed class j
        {
            public h dk;
            public int rowCount;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public j() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void dl()
            {
                // rowCount must not exceed the count set in h.dj, or this throws.
                dk.di.FmmMt6Vf49.Value = rowCount;
                if (dk.di.jj9MiPRjqW != null)
                {
                    dk.di.UtgMUQagTe.RefreshObject(dk.di.jj9MiPRjqW);
                }
            }
        }

        private sealed class k
        {
            public j dm;
            public h dn;
            public string FullName;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public k() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void dp()
            {
                // dp and dq write the same text.
                dn.di.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + dm.rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + FullName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void dq()
            {
                dn.di.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + dm.rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + FullName;
            }
        }

        private sealed class l
        {
            public k dr;
            public j ds;
            public h dt;
            public string msgpath;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public l() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void du()
            {
                dt.di.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + ds.rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath;
            }
        }

        private sealed class n
        {
            public k dv;
            public j dw;
            public h dx;
            public string msgpath;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public n() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void dy()
            {
                dx.di.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + dw.rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath;
            }
        }

        /// <summary>
        /// Same shape as h; ea sizes the bar to its own collection.
        /// </summary>
        private sealed class p
        {
            public NotesViewEntryCollection notesViewCollection;
            public ExportNSFOptions dz;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public p() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ea()
            {
                dz.FmmMt6Vf49.Maximum = notesViewCollection.Count;
            }
        }

        private sealed class q
        {
            public p eb;
            public int rowCount;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public q() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ec()
            {
                // Bounded by the count set in p.ea, just as j.dl is bounded by h.dj.
                eb.dz.FmmMt6Vf49.Value = rowCount;
                if (eb.dz.jj9MiPRjqW != null)
                {
                    eb.dz.UtgMUQagTe.RefreshObject(eb.dz.jj9MiPRjqW);
                }
            }
        }

        private sealed class r
        {
            public q ed;
            public p ee;
            public string subject;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public r() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ef()
            {
                ee.dz.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + ed.rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + subject;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void eg()
            {
                ee.dz.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + ed.rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + subject;
            }
        }

        /// <summary>
        /// Shows an EML path in the label instead of the subject. The row number comes from ei and
        /// the form from ej, so both must be set.
        /// </summary>
        private sealed class s
        {
            public r eh;
            public q ei;
            public p ej;
            public string emlpath;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public s() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ek()
            {
                ej.dz.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + ei.rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + emlpath;
            }
        }

        private sealed class t
        {
            public r el;
            public q em;
            public p en;
            public string msgpath;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public t() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void eo()
            {
                en.dz.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + em.rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath;
            }
        }

        private sealed class u
        {
            public r ep;
            public q eq;
            public p er;
            public string msgpath;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public u() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void es()
            {
                er.dz.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + eq.rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath;
            }
        }

        private sealed class v
        {
            public r et;
            public q eu;
            public p ev;
            public string msgpath;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public v() 
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ew()
            {
                ev.dz.jv3MliWYhU.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + eu.rowCount.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath;
            }
        }
    }
}
