using System;
using PDFSnS.EnumeratedLists;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDFSnS.XML
{
	/// <summary>
	/// Structure to hold contextMenu's item's states and Operations flags.
    /// Also defines whether items is to show in context menu.
	/// </summary>
	[Serializable()]
    public struct ContextMenuItem
    {
        private string _sName;
        private int _nOperationFlags;
        private bool _bShowItemInContextMenu;

        public string Name
        {
            get
            {
                return _sName;
            }
            set
            {
                _sName = value;
            }
        }

        public int OperationFlags
        {
            get
            {
                return _nOperationFlags;
            }
            set
            {
                _nOperationFlags = value;
            }
        }
        public bool ShowItemInContextMenu
        {
            get
            {
                return _bShowItemInContextMenu;
            }
            set
            {
                _bShowItemInContextMenu = value;
            }
        }
        public ContextMenuItem(string sName, int nOperationFlags, bool bShowItemInContextMenu)
        {
            _sName = sName;
            _nOperationFlags = nOperationFlags;
            _bShowItemInContextMenu = bShowItemInContextMenu;
        }
    }

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class ContextMenuSettings
    {
        private List<ContextMenuItem> allItems = new List<ContextMenuItem>();

        #region "Constructor"

        public ContextMenuSettings()
        {
        }

        #endregion
        #region "Helpers"
        public void Clear()
        {
            allItems.Clear();
        }

        public void AddMenuItem(ContextMenuItem item)
        {            
            allItems.Add(item);
        }

        public bool GetMenuItem(int index, out ContextMenuItem outItem)
        {
            if (index < 0 || index >= allItems.Count)
            {
                outItem = new ContextMenuItem();
                return false;
            }

            outItem = allItems[ index ];
            return true;
        }

        public int Count
        {
            get
            {
                return allItems.Count;
            }
        }

        public List<ContextMenuItem> AllItems
        {
            get
            {
                return allItems;
            }
            set
            {
                allItems = value;
            }
        }
        #endregion

        #region "operations"
        public bool HasCreatePDFOperation(int operations)
        {
            return (operations & (int)MenuOperations.CreatePDF) != 0;
        }

        public bool HasSignPDFOperation(int operations)
        {
            return (operations & (int)MenuOperations.SignPDF) != 0;
        }

        public bool HasSealPDFOperation(int operations)
        {
            return (operations & (int)MenuOperations.SealPDF) != 0;
        }

        public bool HasOpenPDFOperation(int operations)
        {
            return (operations & (int)MenuOperations.OpenPDF) != 0;
        }

        public bool HasEmailPDFOperation(int operations)
        {
            return (operations & (int)MenuOperations.EmailPDF) != 0;
        }

        #endregion
        #region "doc"
        public static void HowToUseMe()
        {
        }

        #endregion
    }
}
