/*
 * Builds the folder tree of a Windows Forms mail tool from two sources: the views of a Domino
 * database file, read through the Domino COM classes, and a local directory rooted at sourcePath.
 * LoadNsfViews drops views whose names IsSystemView matches, records the others as FolderList
 * entries in the shared folderList, and then passes each entry's trimmed path to AddFolderNode,
 * which reuses or creates one tree node per path segment. RefreshFolderTree clears the tree before
 * LoadFolderTree adds a single root node for sourcePath and fills it through PopulateTreeView.
 * AddFolderNode needs the tree to already hold a top-level node. Each method can be called off the
 * UI thread; control updates then go through folderTree.Invoke, which runs the delegate
 * synchronously, so captured locals are current when work resumes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LumiSoft.Net.Mime;
namespace ObriDex
{
    public partial class ObriDex : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs InitializeComponent first, so designer-created controls such as folderTree,
        /// statusLabel and Status_Progress_Bar exist before any later method uses them. Every
        /// collection field is then given its own new, empty list. LoadNsfViews only appends to
        /// folderList and tests it for null, so creating it here lets the first load add entries
        /// without a NullReferenceException.
        /// </summary>
        public ObriDex()
        {
            // Creates and lays out the designer controls; nothing below reads a control, but any
            // new line that does must come after this call, or it will find the control field
            // still null.
            InitializeComponent();
            this.product = new Product();
            this.license = new Lisense();
            // GetTempPath is read once and the string is kept in tempPath, so every later use of
            // the field sees this same value for the lifetime of the form.
            this.tempPath = Path.GetTempPath();
            // folderList is shared state: LoadNsfViews appends view entries to it and later walks
            // every entry to build nodes. Because it starts empty, the first load walks only the
            // entries that load itself adds.
            this.folderList = new List<FolderList>();
            // Each list below is a separate instance, so adding to one never changes another, even
            // where two lists hold the same element type, as the two Mime lists and the three
            // clsMessageHeader lists do.
            this.sourceFolderList = new List<clsFolderList>();
            this.mailLinkList = new List<MailLinkList>();
            // The Mime element type comes from the LumiSoft.Net.Mime namespace imported at the top
            // of the file.
            this.mimeList = new List<Mime>();
            this.messageHeaderList = new List<clsMessageHeader>();
            this.folderMimeList = new List<Mime>();
            this.folderMessageHeaderList = new List<clsMessageHeader>();
            this.selectedMessageHeaderList = new List<clsMessageHeader>();
            // Written with its full namespace because the file has no using directive for
            // Aspose.Email.Mapi; the list starts empty like the others.
            this.mapiMessages = new List<Aspose.Email.Mapi.MapiMessage>();
            this.exFolderTreeList = new List<ExMailBoxFolderTreeClass>();
        }

        /// <summary>
        /// Returns true when the lowercased view name contains any one of a fixed set of strings
        /// returned by a4RfjT6W0t, and false otherwise. The test is a plain substring match, so a
        /// string also matches when it sits inside a longer name. Only the name is lowercased, and
        /// ToLower uses the current culture; Contains then compares ordinally and case-sensitively
        /// against each string exactly as returned. A null name throws NullReferenceException at
        /// the first ToLower call.
        /// </summary>
        private bool IsSystemView(string name)
        {
            // isSystem is only ever set to true, never back to false, and the method has no early
            // return, so control always reaches the single return at the end.
            bool isSystem = false;
            // Every branch below repeats the same substring test with a different fragment. The
            // first match sets isSystem and skips the rest, so the order of the fragments does not
            // change the result.
            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19848)))
            {
                // Once this is set, the else chain is skipped. For a name that matches none of the
                // strings, every test in the chain runs and each one lowercases the name again, so
                // a non-system name costs the most.
                isSystem = true;
            }
            else
            {
                // Each nested level tests one more string, identified only by the number passed to
                // a4RfjT6W0t. A name containing both this string and the first one is settled by
                // the first test; deeper tests run only for names no earlier string matched.
                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19902)))
                {
                    isSystem = true;
                }
                else
                {
                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19936)))
                    {
                        isSystem = true;
                    }
                    else
                    {
                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19958)))
                        {
                            isSystem = true;
                        }
                        else
                        {
                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20036)))
                            {
                                isSystem = true;
                            }
                            else
                            {
                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20076)))
                                {
                                    isSystem = true;
                                }
                                else
                                {
                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20118)))
                                    {
                                        isSystem = true;
                                    }
                                    else
                                    {
                                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20166)))
                                        {
                                            isSystem = true;
                                        }
                                        else
                                        {
                                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20212)))
                                            {
                                                isSystem = true;
                                            }
                                            else
                                            {
                                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20238)))
                                                {
                                                    isSystem = true;
                                                }
                                                else
                                                {
                                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20266)))
                                                    {
                                                        isSystem = true;
                                                    }
                                                    else
                                                    {
                                                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20286)))
                                                        {
                                                            isSystem = true;
                                                        }
                                                        else
                                                        {
                                                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20306)))
                                                            {
                                                                isSystem = true;
                                                            }
                                                            else
                                                            {
                                                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20328)))
                                                                {
                                                                    isSystem = true;
                                                                }
                                                                else
                                                                {
                                                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20350)))
                                                                    {
                                                                        isSystem = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20364)))
                                                                        {
                                                                            isSystem = true;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20378)))
                                                                            {
                                                                                isSystem = true;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20392)))
                                                                                {
                                                                                    isSystem = true;
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20408)))
                                                                                    {
                                                                                        isSystem = true;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20424)))
                                                                                        {
                                                                                            isSystem = true;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20444)))
                                                                                            {
                                                                                                isSystem = true;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20464)))
                                                                                                {
                                                                                                    isSystem = true;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20488)))
                                                                                                    {
                                                                                                        isSystem = true;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20524)))
                                                                                                        {
                                                                                                            isSystem = true;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20544)))
                                                                                                            {
                                                                                                                isSystem = true;
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20574)))
                                                                                                                {
                                                                                                                    isSystem = true;
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20590)))
                                                                                                                    {
                                                                                                                        isSystem = true;
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20600)))
                                                                                                                        {
                                                                                                                            isSystem = true;
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            // Adding or removing a test anywhere in this chain
                                                                                                                            // changes which views LoadNsfViews drops, because
                                                                                                                            // any name containing a listed string is skipped
                                                                                                                            // there before it is classified or added.
                                                                                                                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20624)))
                                                                                                                            {
                                                                                                                                isSystem = true;
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20652)))
                                                                                                                                {
                                                                                                                                    isSystem = true;
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20668)))
                                                                                                                                    {
                                                                                                                                        isSystem = true;
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20544)))
                                                                                                                                        {
                                                                                                                                            isSystem = true;
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20698)))
                                                                                                                                            {
                                                                                                                                                isSystem = true;
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20714)))
                                                                                                                                                {
                                                                                                                                                    isSystem = true;
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20744)))
                                                                                                                                                    {
                                                                                                                                                        isSystem = true;
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20756)))
                                                                                                                                                        {
                                                                                                                                                            isSystem = true;
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                        {
                                                                                                                                                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20776)))
                                                                                                                                                            {
                                                                                                                                                                isSystem = true;
                                                                                                                                                            }
                                                                                                                                                            else
                                                                                                                                                            {
                                                                                                                                                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20806)))
                                                                                                                                                                {
                                                                                                                                                                    isSystem = true;
                                                                                                                                                                }
                                                                                                                                                                else
                                                                                                                                                                {
                                                                                                                                                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20820)))
                                                                                                                                                                    {
                                                                                                                                                                        isSystem = true;
                                                                                                                                                                    }
                                                                                                                                                                    else
                                                                                                                                                                    {
                                                                                                                                                                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20848)))
                                                                                                                                                                        {
                                                                                                                                                                            isSystem = true;
                                                                                                                                                                        }
                                                                                                                                                                        else
                                                                                                                                                                        {
                                                                                                                                                                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20864)))
                                                                                                                                                                            {
                                                                                                                                                                                isSystem = true;
                                                                                                                                                                            }
                                                                                                                                                                            else
                                                                                                                                                                            {
                                                                                                                                                                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20886)))
                                                                                                                                                                                {
                                                                                                                                                                                    isSystem = true;
                                                                                                                                                                                }
                                                                                                                                                                                else
                                                                                                                                                                                {
                                                                                                                                                                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20920)))
                                                                                                                                                                                    {
                                                                                                                                                                                        isSystem = true;
                                                                                                                                                                                    }
                                                                                                                                                                                    else
                                                                                                                                                                                    {
                                                                                                                                                                                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20954)))
                                                                                                                                                                                        {
                                                                                                                                                                                            isSystem = true;
                                                                                                                                                                                        }
                                                                                                                                                                                        else
                                                                                                                                                                                        {
                                                                                                                                                                                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(20980)))
                                                                                                                                                                                            {
                                                                                                                                                                                                isSystem = true;
                                                                                                                                                                                            }
                                                                                                                                                                                            else
                                                                                                                                                                                            {
                                                                                                                                                                                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21004)))
                                                                                                                                                                                                {
                                                                                                                                                                                                    isSystem = true;
                                                                                                                                                                                                }
                                                                                                                                                                                                else
                                                                                                                                                                                                {
                                                                                                                                                                                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21020)))
                                                                                                                                                                                                    {
                                                                                                                                                                                                        isSystem = true;
                                                                                                                                                                                                    }
                                                                                                                                                                                                    else
                                                                                                                                                                                                    {
                                                                                                                                                                                                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21044)))
                                                                                                                                                                                                        {
                                                                                                                                                                                                            isSystem = true;
                                                                                                                                                                                                        }
                                                                                                                                                                                                        else
                                                                                                                                                                                                        {
                                                                                                                                                                                                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21098)))
                                                                                                                                                                                                            {
                                                                                                                                                                                                                isSystem = true;
                                                                                                                                                                                                            }
                                                                                                                                                                                                            else
                                                                                                                                                                                                            {
                                                                                                                                                                                                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21118)))
                                                                                                                                                                                                                {
                                                                                                                                                                                                                    isSystem = true;
                                                                                                                                                                                                                }
                                                                                                                                                                                                                else
                                                                                                                                                                                                                {
                                                                                                                                                                                                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21144)))
                                                                                                                                                                                                                    {
                                                                                                                                                                                                                        isSystem = true;
                                                                                                                                                                                                                    }
                                                                                                                                                                                                                    else
                                                                                                                                                                                                                    {
                                                                                                                                                                                                                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21184)))
                                                                                                                                                                                                                        {
                                                                                                                                                                                                                            isSystem = true;
                                                                                                                                                                                                                        }
                                                                                                                                                                                                                        else
                                                                                                                                                                                                                        {
                                                                                                                                                                                                                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21212)))
                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                isSystem = true;
                                                                                                                                                                                                                            }
                                                                                                                                                                                                                            else
                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21250)))
                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                    isSystem = true;
                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21292)))
                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                        isSystem = true;
                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                    else
                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                        if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21324)))
                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                            isSystem = true;
                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                        else
                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                            if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21362)))
                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                isSystem = true;
                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                            else
                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21392)))
                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                    isSystem = true;
                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                    // The last string tested; a name that reaches here
                                                                                                                                                                                                                                                    // without a match returns false, and LoadNsfViews
                                                                                                                                                                                                                                                    // then goes on to classify it and add it as a folder
                                                                                                                                                                                                                                                    // entry.
                                                                                                                                                                                                                                                    if (name.ToLower().Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21416)))
                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                        isSystem = true;
                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                }
                                                                                                                                                                                                                            }
                                                                                                                                                                                                                        }
                                                                                                                                                                                                                    }
                                                                                                                                                                                                                }
                                                                                                                                                                                                            }
                                                                                                                                                                                                        }
                                                                                                                                                                                                    }
                                                                                                                                                                                                }
                                                                                                                                                                                            }
                                                                                                                                                                                        }
                                                                                                                                                                                    }
                                                                                                                                                                                }
                                                                                                                                                                            }
                                                                                                                                                                        }
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // When nothing matched, isSystem keeps its starting value of false.
            return isSystem;
        }
        /// <summary>
        /// Opens the mailbox file through Domino COM and walks its views. Views that are not system
        /// views become FolderList entries in folderList, and those entries are then added to the
        /// tree as nodes. It can run on a worker thread, so every control access goes through
        /// Invoke.
        /// </summary>
        private void LoadNsfViews(string nsfPath, TreeNode rootNode)
        {
            // The outer try covers session creation, opening the database, the view walk and the
            // node building. Any exception that escapes them is shown with a caption, and the
            // method still goes on after the catch to sort and expand the tree.
            try
            {
                // A new NotesSession is created on every call and stored in notesSession,
                // replacing any session an earlier call left there; notesDatabase is overwritten
                // the same way a few lines down.
                this.notesSession = new Domino.NotesSession();
                // Initialize is called before any other use of the session, since the Domino COM
                // session must be initialized before it can open databases.
                this.notesSession.Initialize("");
                // With ConvertMime false, MIME content read through this session is left as MIME
                // rather than converted to Notes rich text.
                this.notesSession.ConvertMime = false;
                // The final false asks Domino not to create a database when the file named by
                // nsfPath cannot be opened.
                this.notesDatabase = this.notesSession.GetDatabase("", nsfPath, false);
                // A null database skips the view walk and shows a message instead. The tree is
                // still built from whatever folderList already holds.
                if (!(notesDatabase == null))
                {
                    // Both delegates start null and are built on first need inside the loop; when
                    // the method runs on the UI thread they stay null for the whole call.
                    MethodInvoker progressInvoker = null;
                    MethodInvoker statusInvoker = null;
                    // progress counts views, not documents, and wraps back to 0 after 99, so the
                    // bar shows activity rather than how much of the file is done. With 150 views,
                    // for example, it reads 1 to 99 for the first 99 views, 0 for the hundredth,
                    // then 1 to 50 for the rest.
                    int progress = 0;
                    // Views arrives through COM as an object; if it is not an object array the as
                    // cast yields null and the loop is skipped, so no views are added and only
                    // entries already in folderList reach the tree.
                    object[] views = this.notesDatabase.Views as object[];
                    if (views != null)
                    {
                        // Views are handled in the order Domino returns them; that order also sets
                        // the order of folderList, though Sort at the end reorders the tree
                        // itself.
                        foreach (object view in views)
                        {
                            // The as cast gives null for an element that is not a NotesView; such
                            // an element still moves the progress counter but adds no entry,
                            // because of the null check inside the try.
                            Domino.NotesView notesView = view as Domino.NotesView;
                            progress++;
                            // Keeps the counter between 0 and 99, below the Maximum of 100 set
                            // just after, so assigning it to the bar's Value stays inside the
                            // range; the hundredth view, for example, goes from 100 back to 0.
                            if (progress > 99)
                            {
                                progress = 0;
                            }
                            // The delegate is built once and reused. It captures progress as a
                            // variable rather than a copy, and Invoke runs it synchronously on the
                            // UI thread, so each call shows the counter's current value.
                            if (this.folderTree.InvokeRequired)
                            {
                                if (progressInvoker == null)
                                {
                                    progressInvoker = delegate
                                    {
                                        // Maximum is set before Value on each update, so Value is
                                        // always assigned into a 0 to 100 range, whatever Maximum
                                        // held before this call.
                                        this.Status_Progress_Bar.Maximum = 100;
                                        this.Status_Progress_Bar.Value = progress;
                                    };
                                }
                                // Invoke blocks this thread until the UI thread has run the
                                // delegate, so the bar shows this view's count before the view's
                                // name and count are read.
                                this.folderTree.Invoke(progressInvoker);
                            }
                            else
                            {
                                // On the UI thread the same two properties are set directly, with
                                // the same ordering of Maximum before Value.
                                this.Status_Progress_Bar.Maximum = 100;
                                this.Status_Progress_Bar.Value = progress;
                            }
                            // This inner try wraps a single view, so an exception while reading or
                            // classifying that view is shown in a message box and the loop moves
                            // on to the next view instead of ending the walk.
                            try
                            {
                                // Only real views go on; for other elements nothing below runs, so
                                // the status label keeps the previous view's name.
                                if (notesView != null)
                                {
                                    // currentFolderName starts as the raw view name. Below, a prefix may
                                    // be added to it before it is stored as folderpath.
                                    this.currentFolderName = notesView.Name;
                                    // A new FolderList is built for each view, so the entries
                                    // added to folderList are separate objects, even though the
                                    // field holding the current one is reused.
                                    this.currentFolder = new FolderList
                                    {
                                        foldername = notesView.Name,
                                        record = notesView.EntryCount,
                                    };
                                    // Same caching as the first delegate. It reads currentFolder when
                                    // it runs, and because Invoke is synchronous that is still the
                                    // entry for this view.
                                    if (this.folderTree.InvokeRequired)
                                    {
                                        // Built once and reused, like the progress delegate; the
                                        // two are separate because this one also updates the
                                        // status label.
                                        if (statusInvoker == null)
                                        {
                                            statusInvoker = delegate
                                            {
                                                // This delegate sets Value but not Maximum; it
                                                // relies on progressInvoker having set Maximum to
                                                // 100 earlier in the same pass.
                                                this.Status_Progress_Bar.Value = progress;
                                                // The label text is the string from 21460, the raw
                                                // view name, then the string from 21494. ToString on
                                                // a null foldername throws NullReferenceException,
                                                // which the per-view catch reports before the view
                                                // is classified or added.
                                                this.statusLabel.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21460) + this.currentFolder.foldername.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21494);
                                            };
                                        }
                                        // Runs synchronously, so the label names this view before
                                        // IsSystemView is called for it.
                                        this.folderTree.Invoke(statusInvoker);
                                    }
                                    else
                                    {
                                        this.Status_Progress_Bar.Value = progress;
                                        // Same label text as the delegate builds, set directly
                                        // when already on the UI thread.
                                        this.statusLabel.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21460) + this.currentFolder.foldername.ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21494);
                                    }
                                    // System views end here with no entry, though they have
                                    // already moved the progress counter and the label; only names
                                    // IsSystemView returns false for are classified and added.
                                    if (!this.IsSystemView(this.currentFolderName))
                                    {
                                        // Names containing this fragment take the first branch.
                                        // Outside the fixed list, they are kept only when
                                        // showPredefinedFolders is set.
                                        if (this.currentFolderName.Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2016)))
                                        {
                                            // The name must equal one of these twelve strings
                                            // exactly, case included. A listed name keeps its raw
                                            // form as folderpath and gets the type from 21750. The
                                            // else branch below checks the same twelve names with
                                            // the same outcome, so for these names the fragment
                                            // test above makes no difference.
                                            if (this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21502) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21524) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21550) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21576) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21602) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21622) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21642) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21670) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21686) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21710) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21728) || currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2778))
                                            {
                                                // folderpath is the raw view name here, so
                                                // AddFolderNode splits it on backslashes as Domino
                                                // named it, after the removals made before that
                                                // call.
                                                this.currentFolder.folderpath = this.currentFolderName;
                                                this.currentFolder.type = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21750);
                                                // One entry is added per view. A name seen twice in
                                                // one walk, or in a second call to this method, adds
                                                // another entry for the same name.
                                                this.folderList.Add(this.currentFolder);
                                            }
                                            else
                                            {
                                                // When showPredefinedFolders is false, a matching name that is
                                                // not in the fixed list adds no entry at all and
                                                // never appears in the tree.
                                                if (this.showPredefinedFolders)
                                                {
                                                    // Unlisted names containing the fragment get the
                                                    // type from 21768 and the prefix from 21780 on
                                                    // folderpath, while foldername keeps the raw view
                                                    // name. The prefix becomes part of the first path
                                                    // segment AddFolderNode sees, after the removals
                                                    // made before that call.
                                                    this.currentFolder.type = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21768);
                                                    // currentFolderName itself is rewritten, not only
                                                    // folderpath, so after this line the field no longer
                                                    // equals notesView.Name.
                                                    this.currentFolderName = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21780) + this.currentFolderName;
                                                    this.currentFolder.folderpath = this.currentFolderName;
                                                    this.folderList.Add(this.currentFolder);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Names without the fragment from 2016 are never
                                            // dropped: a listed name is handled as in the first
                                            // branch, and any other name is prefixed and added.
                                            if (this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21502) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21524) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21550) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21576) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21602) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21622) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21642) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21670) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21686) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21710) || this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21728) || currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2778))
                                            {
                                                // Same handling as a listed name in the first
                                                // branch: raw name as folderpath, type from 21750.
                                                this.currentFolder.folderpath = this.currentFolderName;
                                                this.currentFolder.type = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21750);
                                                this.folderList.Add(this.currentFolder);
                                            }
                                            else
                                            {
                                                // Type from 21822 and prefix from 21838 mark these
                                                // other views; unlike the showPredefinedFolders
                                                // branch, no setting can keep them out of
                                                // folderList.
                                                this.currentFolder.type = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21822);
                                                this.currentFolderName = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21838) + this.currentFolderName;
                                                this.currentFolder.folderpath = this.currentFolderName;
                                                // The prefixed path, not the raw name, is what
                                                // AddFolderNode splits, so these entries hang under
                                                // the node chain the prefix produces.
                                                this.folderList.Add(this.currentFolder);
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Shown with no caption, unlike the outer catch; the foreach
                                // continues with the next view.
                                MessageBox.Show(ex.Message);
                            }
                        }
                    }
                }
                else
                {
                    // Shown when GetDatabase returned null. No exception is raised, so the node
                    // building below still runs over whatever folderList holds.
                    MessageBox.Show(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21870));
                }
                // folderList is never cleared in this method. Entries left from an earlier call
                // are walked again, and AddFolderNode finds their nodes by key instead of adding
                // them twice.
                if (this.folderList != null)
                {
                    // The using block disposes the enumerator. folderList must not change while
                    // this loop runs, or MoveNext throws InvalidOperationException and the outer
                    // catch ends the node building.
                    using (List<FolderList>.Enumerator enumerator = this.folderList.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            FolderList folder = enumerator.Current;
                            // A null folderpath would make the first Replace throw, ending the
                            // walk through the outer catch so later entries get no node; every
                            // entry this method adds has folderpath set before it is added.
                            string path = folder.folderpath;
                            // Replace removes every occurrence, not only a leading one, so a
                            // fragment in the middle of the path is removed too and the text on
                            // either side of it is joined.
                            path = path.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2016), "");
                            path = path.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2022), "");
                            // After these three removals the remaining text is what AddFolderNode
                            // splits on backslashes, so it alone decides the chain of nodes built
                            // for this entry.
                            path = path.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2240), "");
                            // Only paths containing the string from 2844 also lose the string from
                            // 21946; both branches then call AddFolderNode in the same way, so
                            // this test governs just that one extra removal.
                            if (path.IndexOf(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2844)) != -1)
                            {
                                path = path.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21946), "");
                                // The backslash is the separator for every entry, so a view name
                                // containing backslashes becomes a chain of nested nodes, one per
                                // part.
                                this.AddFolderNode(this.folderTree, path, '\\', folder);
                            }
                            else
                            {
                                this.AddFolderNode(this.folderTree, path, '\\', folder);
                            }
                        }
                    }
                }
            }
            catch (Exception ex2)
            {
                // The caption comes from 21978. This catch ends the view walk and node building,
                // but not the sort and expand that follow it.
                MessageBox.Show(ex2.Message, qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21978));
            }
            // Off the UI thread, the same Sort and ExpandAll run through Invoke and the method
            // returns.
            if (this.folderTree.InvokeRequired)
            {
                MethodInvoker finishInvoker = null;
                if (finishInvoker == null)
                {
                    finishInvoker = delegate { this.folderTree.Sort(); this.folderTree.ExpandAll(); };
                }
                // Invoke waits until the sort and expand are done, so the tree is in its final
                // order and fully expanded when the method returns.
                this.folderTree.Invoke(finishInvoker);
                return;
            }
            // Sort reorders every level of the tree, using TreeViewNodeSorter if one is set and
            // node text otherwise, so the order in which views were read does not survive.
            // ExpandAll then opens every node, including any left from earlier loads.
            this.folderTree.Sort();
            this.folderTree.ExpandAll();
        }
        /// <summary>
        /// Splits path on separator and walks the segments, building a key for each prefix from the
        /// segments so far, each followed by the separator. A prefix whose key is already on a node
        /// anywhere in the tree reuses that node; otherwise a new checked node is added under the
        /// previous one, with an image chosen from the segment text, and folder.currentNode is set
        /// to it. For path A\B the keys are A\ and then A\B\, giving the first root, then A, then
        /// B, with currentNode on B.
        /// </summary>
        private void AddFolderNode(TreeView treeView, string path, char separator, FolderList folder)
        {
            // Replaced on every pass by the result of Find; the empty starting array is not read.
            TreeNode[] foundNodes = new TreeNode[0];
            // The tree must already hold at least one top-level node, or this index throws
            // ArgumentOutOfRangeException before any segment is handled. New first-segment nodes
            // become children of this first root, not top-level nodes.
            TreeNode lastNode = treeView.Nodes[0];
            // Only set when a node is about to be created, so a reused node keeps the image it was
            // given when it was first added.
            int imageIndex = 0;
            // Grows by one segment and one separator per pass and serves as the node key, so a
            // folder name under two different parents gets two different keys.
            string subPathAgg = string.Empty;
            string subPath = string.Empty;
            // Built at most once per call and reused for later segments. It captures lastNode,
            // subPathAgg, subPath and imageIndex as variables, not copies, so each run sees the
            // current segment's values.
            MethodInvoker addNodeInvoker = null;
            int segmentIndex = 0;
            // Split keeps empty entries, so a doubled or trailing separator produces a segment
            // with no text, which still becomes a node of its own.
            string[] segments = path.Split(new char[]
            {
                separator
            });
            // segmentIndex indexes the segments. Each branch leaves the loop once segmentIndex passes
            // the last segment, so the loop runs once per segment.
            while (true)
            {
                subPath = segments[segmentIndex];
                // The separator is appended after every segment, so each key ends with it; the key
                // for B under A is A\B\, and it is unique to that position in the tree.
                subPathAgg = subPathAgg + subPath + separator;
                // The search covers every level and matches on node Name, which holds the key
                // given when the node was added; if more than one node has the key, only the first
                // is used below.
                foundNodes = treeView.Nodes.Find(subPathAgg, true);
                if (foundNodes.Length == 0)
                {
                    // The image index comes from exact, case-sensitive matches of the segment text
                    // against fixed strings; the first match wins, and several strings share an
                    // index, such as 3 and 0.
                    if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22076))
                    {
                        imageIndex = 0;
                    }
                    else
                    {
                        if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22108))
                        {
                            imageIndex = 5;
                        }
                        else
                        {
                            if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22122))
                            {
                                imageIndex = 12;
                            }
                            else
                            {
                                if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22134))
                                {
                                    imageIndex = 3;
                                }
                                else
                                {
                                    if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22178))
                                    {
                                        imageIndex = 8;
                                    }
                                    else
                                    {
                                        if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2116))
                                        {
                                            imageIndex = 2;
                                        }
                                        else
                                        {
                                            if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22198))
                                            {
                                                imageIndex = 10;
                                            }
                                            else
                                            {
                                                if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2170))
                                                {
                                                    imageIndex = 6;
                                                }
                                                else
                                                {
                                                    if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2078))
                                                    {
                                                        imageIndex = 4;
                                                    }
                                                    else
                                                    {
                                                        if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2058))
                                                        {
                                                            imageIndex = 3;
                                                        }
                                                        else
                                                        {
                                                            if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22220))
                                                            {
                                                                imageIndex = 0;
                                                            }
                                                            else
                                                            {
                                                                if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2828))
                                                                {
                                                                    imageIndex = 3;
                                                                }
                                                                else
                                                                {
                                                                    if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2844))
                                                                    {
                                                                        imageIndex = 3;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22230))
                                                                        {
                                                                            imageIndex = 0;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22250))
                                                                            {
                                                                                imageIndex = 0;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(13592))
                                                                                {
                                                                                    imageIndex = 0;
                                                                                }
                                                                                else
                                                                                {
                                                                                    // The only test that uses substring matches: a
                                                                                    // segment equal to one string, or containing either
                                                                                    // of two others, gets image 7.
                                                                                    if (subPath == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2098) || subPath.Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22274)) || subPath.Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22300)))
                                                                                    {
                                                                                        imageIndex = 7;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // A segment that matches nothing above falls back to
                                                                                        // image 0, the same index several named segments
                                                                                        // get.
                                                                                        imageIndex = 0;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The thread test uses folderTree even though nodes are added through the
                    // treeView argument; LoadNsfViews passes folderTree, so both refer to the same
                    // control there.
                    if (this.folderTree.InvokeRequired)
                    {
                        if (addNodeInvoker == null)
                        {
                            addNodeInvoker = delegate
                            {
                                if (lastNode == null)
                                {
                                    lastNode = treeView.Nodes.Add(subPathAgg, subPath, imageIndex, imageIndex);
                                    // Each new node starts checked; a node reused through Find
                                    // keeps whatever check state it already has.
                                    lastNode.Checked = true;
                                    // After the loop, folder.currentNode is the node made for the
                                    // deepest new segment. If every segment already exists, no
                                    // node is created and this call leaves currentNode unchanged.
                                    folder.currentNode = lastNode;
                                    return;
                                }
                                lastNode = lastNode.Nodes.Add(subPathAgg, subPath, imageIndex, imageIndex);
                                lastNode.Checked = true;
                                folder.currentNode = lastNode;
                            };
                        }
                        // Invoke waits for the delegate, so lastNode already holds the new node
                        // when the loop moves to the next segment and adds under it.
                        this.folderTree.Invoke(addNodeInvoker);
                    }
                    else
                    {
                        if (lastNode == null)
                        {
                            lastNode = treeView.Nodes.Add(subPathAgg, subPath, imageIndex, imageIndex);
                            lastNode.Checked = true;
                            folder.currentNode = lastNode;
                        }
                        else
                        {
                            // The same add as in the delegate, made directly on the UI thread: the
                            // key is the full prefix, the text is the segment, and both image
                            // indexes are the same.
                            lastNode = lastNode.Nodes.Add(subPathAgg, subPath, imageIndex, imageIndex);
                            lastNode.Checked = true;
                            folder.currentNode = lastNode;
                        }
                    }
                    // The pre-increment moves to the next segment and leaves the loop after the
                    // last one; a path with one segment runs the loop once.
                    if (++segmentIndex >= segments.Length)
                    {
                        break;
                    }
                }
                else
                {
                    // An existing node becomes the parent for the next segment, so a path sharing
                    // a prefix with one added earlier continues down the same branch.
                    lastNode = foundNodes[0];
                    if (++segmentIndex >= segments.Length)
                    {
                        break;
                    }
                }
            }
            // lastNode is a local, and the delegate that captures it is not run again after this
            // point.
            lastNode = null;
        }
        /// <summary>
        /// Clears every node, re-enables the tree, then reloads it through LoadFolderTree, in that
        /// order, so the new root node is added to an empty tree.
        /// </summary>
        private void RefreshFolderTree(string path)
        {
            MethodInvoker clearInvoker = null;

            // The try covers both the clearing and the reload; errors LoadFolderTree does not
            // catch itself end up in the message box below.
            try
            {
                // Off the UI thread the clearing runs through Invoke. Both branches clear the nodes
                // and re-enable the tree.
                if (this.folderTree.InvokeRequired)
                {
                    if (clearInvoker == null)
                    {
                        clearInvoker = delegate { this.folderTree.Nodes.Clear(); this.folderTree.Enabled = true; };
                    }
                    this.folderTree.Invoke(clearInvoker);
                }
                else
                {
                    this.folderTree.Nodes.Clear();
                    this.folderTree.Enabled = true;
                }
                // Runs on the calling thread; LoadFolderTree routes its own control changes
                // through Invoke when that thread is not the UI thread.
                this.LoadFolderTree();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Builds the local folder tree under a single root node named after the folder path. It
        /// roots the tree at sourcePath in both branches of folderTreeMode, then resets progress to 0
        /// and expands the root.
        /// </summary>
        private void LoadFolderTree()
        {
            // One delegate variable per branch; each is built at most once and used once.
            MethodInvoker firstExpandInvoker = null;
            MethodInvoker secondExpandInvoker = null;

            // node is captured by the delegates below. Invoke is synchronous, so it is assigned
            // before PopulateTreeView reads it.
            TreeNode node = null;
            // An exact, case-sensitive match takes the first branch; any other value, including
            // null, takes the second, which does the same.
            if (this.folderTreeMode == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17156))
            {
                // Directory.Exists returns false for a null, empty or missing path, or one the
                // process cannot read; then no root node is added, node stays null, and the code
                // below only resets the progress bar.
                if (Directory.Exists(this.sourcePath))
                {
                    MethodInvoker addRootInvoker = null;

                    int imageIndex = 0;
                    if (this.folderTree.InvokeRequired)
                    {
                        if (addRootInvoker == null)
                        {
                            addRootInvoker = delegate
                            {
                                // Nodes.Add with one string sets the node text only and leaves its
                                // Name empty, so Find in AddFolderNode, which searches by Name,
                                // does not match this root by key.
                                node = this.folderTree.Nodes.Add(this.sourcePath);
                            };
                        }
                        // The delegate assigns node on the UI thread; because Invoke waits, node
                        // is set before PopulateTreeView is called on this thread.
                        this.folderTree.Invoke(addRootInvoker);
                    }
                    else
                    {
                        node = this.folderTree.Nodes.Add(this.sourcePath);
                    }
                    try
                    {
                        // SetEmailLicense runs before the children are added under node.
                        this.SetEmailLicense();
                        // PopulateTreeView gets the same sourcePath and the root node just added.
                        // If SetEmailLicense throws first, PopulateTreeView is skipped and the
                        // root stays empty; either error is shown below and the method still
                        // resets the bar.
                        this.PopulateTreeView(this.sourcePath, node);
                    }
                    catch (Exception ex)
                    {
                        // Shown with no caption; the bar reset and expand below still run.
                        MessageBox.Show(ex.Message);
                    }
                }
                if (this.folderTree.InvokeRequired)
                {
                    if (firstExpandInvoker == null)
                    {
                        firstExpandInvoker = delegate
                        {
                            // The bar is reset to 0 whether or not loading succeeded, and the root
                            // is expanded only when it was added.
                            this.Status_Progress_Bar.Value = 0;
                            if (node != null)
                            {
                                node.Expand();
                            }
                        };
                    }
                    this.folderTree.Invoke(firstExpandInvoker);
                    // Returns once the UI thread has run the delegate, so the direct updates below
                    // run only when already on the UI thread.
                    return;
                }
                this.Status_Progress_Bar.Value = 0;
                if (node != null)
                {
                    // Expand opens only the root; deeper nodes keep whatever expanded state
                    // PopulateTreeView left them in.
                    node.Expand();
                    return;
                }
            }
            else
            {
                // Same steps as the branch above, rooted at sourcePath.
                if (Directory.Exists(this.sourcePath))
                {
                    MethodInvoker addRootInvoker = null;

                    int imageIndex = 0;
                    // Same thread test as the first branch; the delegate sets the captured node,
                    // so it must have run before node is passed on.
                    if (this.folderTree.InvokeRequired)
                    {
                        if (addRootInvoker == null)
                        {
                            addRootInvoker = delegate
                            {
                                node = this.folderTree.Nodes.Add(this.sourcePath);
                            };
                        }
                        this.folderTree.Invoke(addRootInvoker);
                    }
                    else
                    {
                        node = this.folderTree.Nodes.Add(this.sourcePath);
                    }
                    try
                    {
                        // As in the first branch, SetEmailLicense runs before PopulateTreeView,
                        // and if it throws the tree is not filled.
                        this.SetEmailLicense();
                        this.PopulateTreeView(this.sourcePath, node);
                    }
                    catch (Exception ex2)
                    {
                        // Shown with no caption; the method still resets the bar and expands the
                        // root if one was added.
                        MessageBox.Show(ex2.Message);
                    }
                }
                if (this.folderTree.InvokeRequired)
                {
                    if (secondExpandInvoker == null)
                    {
                        secondExpandInvoker = delegate
                        {
                            // Same reset and expand as the first branch, with node null when
                            // sourcePath did not exist.
                            this.Status_Progress_Bar.Value = 0;
                            if (node != null)
                            {
                                node.Expand();
                            }
                        };
                    }
                    this.folderTree.Invoke(secondExpandInvoker);
                    // Returns after the UI thread has finished, so the direct updates below run
                    // only on the UI thread.
                    return;
                }
                // Direct reset when already on the UI thread; with no root added, this is the only
                // change the call makes to the form.
                this.Status_Progress_Bar.Value = 0;
                if (node != null)
                {
                    node.Expand();
                }
            }
        }
    }
}
