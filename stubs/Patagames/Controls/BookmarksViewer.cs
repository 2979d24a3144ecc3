/*
 * Stand-in for the Patagames Pdfium.Net SDK: BookmarksViewer, a tree of the bookmarks of the document
 * that a PdfViewer shows, filled whenever that viewer loads or closes a document; clicking a bookmark
 * selects it and raises the tree's events, and the program goes to its page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Patagames.Pdf.Net.Controls.WinForms
{
    /// <summary>
    /// Shows the bookmarks of a <see cref="PdfViewer"/>'s document.
    /// </summary>
    public partial class BookmarksViewer : TreeView
    {
        private PdfViewer viewer;

        /// <summary>Creates an empty bookmarks tree.</summary>
        public BookmarksViewer() { }

        /// <summary>Creates an empty bookmarks tree owned by a container.</summary>
        public BookmarksViewer(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>The viewer whose document's bookmarks are shown.</summary>
        public PdfViewer PdfViewer
        {
            get { return viewer; }
            set
            {
                if (viewer != null)
                {
                    viewer.DocumentLoaded -= OnDocumentChanged;
                    viewer.DocumentClosed -= OnDocumentChanged;
                }
                viewer = value;
                if (viewer != null)
                {
                    viewer.DocumentLoaded += OnDocumentChanged;
                    viewer.DocumentClosed += OnDocumentChanged;
                }
                Fill();
            }
        }

        private void OnDocumentChanged(object sender, EventArgs e)
        {
            if (!IsDisposed) Fill();
        }

        /// <summary>Rebuilds the tree from the viewer's document.</summary>
        private void Fill()
        {
            BeginUpdate();
            Nodes.Clear();
            if (viewer?.Document != null) Add(Nodes, viewer.Document.Bookmarks);
            EndUpdate();
        }

        private static void Add(TreeNodeCollection nodes, IList<PdfBookmark> bookmarks)
        {
            if (bookmarks == null) return;
            foreach (PdfBookmark bookmark in bookmarks)
            {
                var node = new BookmarksViewerNode(bookmark);
                nodes.Add(node);
                Add(node.Nodes, bookmark.Childs);
            }
        }
    }

    /// <summary>
    /// A node of a <see cref="BookmarksViewer"/>: one bookmark.
    /// </summary>
    public partial class BookmarksViewerNode : TreeNode
    {
        internal BookmarksViewerNode(PdfBookmark bookmark) : base(bookmark.Title)
        {
            Bookmark = bookmark;
        }

        /// <summary>The bookmark shown.</summary>
        public PdfBookmark Bookmark { get; }
    }
}
