/*
 * Shows a dialog for choosing where a blank signature field goes and on which pages, and on OK
 * turns those choices into an EmptySignatureField. The constructor checks the PDF path and reads
 * its page count. It then fills one list with the saved fixed locations followed by the preferred
 * custom rectangles, and fills the page combo box and the per-page checklist. Each list selection
 * runs UpdateControls, which sets the page controls and redraws the preview. OK calls
 * GatherEmptySignatureFieldInfo and exposes the result through the EmptySignatureField property.
 * Shared state rests on _firstPreferredSigFieldIndex, which splits the list into its two parts,
 * and on cboPages.Tag, which holds the chosen page type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PDFSnS;
using PDFSnS.XML;
using PDFSnSLib;

namespace PDFSnSBizRules
{
    public class EmptySignatureFieldInputForm : Form
    {
        public enum Location
        {
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight,
            Center
        }
        
        /// <summary>
        /// Gap in preview pixels between a fixed-location square and the preview border.
        /// </summary>
        static int _distanceFromBoundry = 10;
        static int _littleSquareWidth = 28; //Every square is actually 200W/100H (Refer GetSignaturePositionRect)
        static int _littleSquareHeight = 18;
        /// <summary>
        /// Supplies the localized display texts, looked up by string key, for list and combo
        /// entries.
        /// </summary>
        PDFSnS.PSSLanguageManager PLM = PSSLanguageManager.Instance;
        /// <summary>
        /// Source of the saved fixed and preferred signature locations read by
        /// PopulateSavedFieldLocationsList.
        /// </summary>
        PDFSnSPreferences _PSSPreferences = PreferencesSingleton.Instance.Preferences;
        /// <summary>
        /// Holds the result built when OK succeeds, and stays null until then.
        /// </summary>
        EmptySignatureField _emptySignatureField;

        /// <summary>
        /// List index at which preferred entries begin in lstSavedFieldLocations, or -1 before any
        /// list is filled. Because it is static, every instance of the form shares it, and each
        /// call to PopulateSavedFieldLocationsList resets it.
        /// </summary>
        static int _firstPreferredSigFieldIndex = -1;
        /// <summary>
        /// Index i here matches list entry i for every entry below _firstPreferredSigFieldIndex.
        /// </summary>
        List<FixedSignature> _fixedsignature;
        /// <summary>
        /// Index i here matches list entry _firstPreferredSigFieldIndex + i.
        /// </summary>
        List<PreferredSignature> _prefferedSignature;

        int _pageCount;
        string _sourcePdf;

        /// <summary>
        /// Callers read this after ShowDialog returns OK. btnOK_Click overwrites any value assigned
        /// through the setter.
        /// </summary>
        public EmptySignatureField EmptySignatureField
        {
            get
            {
                return _emptySignatureField;
            }
            set
            {
                _emptySignatureField = value;
            }
        }

        /// <summary>
        /// Throws before any data is loaded if the path is null or names no existing file.
        /// InitializeComponent must run first because every later step uses its controls.
        /// </summary>
        public EmptySignatureFieldInputForm(string sourcePdf)
        {
            InitializeComponent();
            chklstPages.CheckOnClick = true;
            if (null == sourcePdf || !File.Exists(sourcePdf))
            {
                throw new Exception("Provided Pdf file does not exist. " + sourcePdf);
            }
            _sourcePdf = sourcePdf;
            // This must be set before PopulatePagesList, which adds one checklist entry per page.
            _pageCount = PDFUtils.GetPageCount(_sourcePdf);
            PopulateSavedFieldLocationsList();
            PopulatePagesList();
            // Called directly so that cboPages.Tag holds a page type derived from the current
            // combo selection before anything casts it.
            cboPages_SelectedIndexChanged(null, null);
            // Runs again now that the page checklist exists, so the preview and the page checks
            // match the starting selection.
            UpdateControls();
        }

        /// <summary>
        /// Fixed entries come first and get localized labels, and any fixed name not matched by the
        /// switch is skipped. This keeps list position and _fixedsignature position equal.
        /// Preferred entries are appended after them and display their own Name.
        /// </summary>
        private void PopulateSavedFieldLocationsList()
        {
            //Populating fixed locations
            FixedSignature[] arrFixed = _PSSPreferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField.FixedSignatures;
            PreferredSignature[] arrPreferred = _PSSPreferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField.PreferredSignatures;
            _fixedsignature = new List<FixedSignature>();
            foreach (FixedSignature fixedSig in arrFixed)
            {
                switch (fixedSig.Name)
                {
                    case FixedSignatureName.TopLeft:
                        lstSavedFieldLocations.Items.Add(PLM["PREF_SD_LVI_TOP_LEFT"]);
                        _fixedsignature.Add(fixedSig);
                        break;
                    case FixedSignatureName.TopRight:
                        lstSavedFieldLocations.Items.Add(PLM["PREF_SD_LVI_TOP_RIGHT"]);
                        _fixedsignature.Add(fixedSig);
                        break;
                    case FixedSignatureName.BottomLeft:
                        lstSavedFieldLocations.Items.Add(PLM["PREF_SD_LVI_BOTTOM_LEFT"]);
                        _fixedsignature.Add(fixedSig);
                        break;
                    case FixedSignatureName.BottomRight:
                        lstSavedFieldLocations.Items.Add(PLM["PREF_SD_LVI_BOTTOM_RIGHT"]);
                        _fixedsignature.Add(fixedSig);
                        break;
                    case FixedSignatureName.Center:
                        lstSavedFieldLocations.Items.Add(PLM["PREF_SD_LVI_CENTER"]);
                        _fixedsignature.Add(fixedSig);
                        break;
                }
            }
            // This is recorded before the first entry is selected, so the selection event raised
            // there sees this list's boundary and not one left by an earlier opening.
            _firstPreferredSigFieldIndex = lstSavedFieldLocations.Items.Count;
            // Setting the selection raises SelectedIndexChanged, so UpdateControls runs here while
            // only fixed entries exist, and entry 0 is always fixed. With no fixed entries nothing
            // is selected, even if preferred entries follow.
            if (lstSavedFieldLocations.Items.Count > 0)
            {
                lstSavedFieldLocations.SelectedIndex = 0;
            }
            _prefferedSignature = new List<PreferredSignature>();
            foreach (PreferredSignature prefSig in arrPreferred)
            {
                lstSavedFieldLocations.Items.Add(prefSig.Name);
                _prefferedSignature.Add(prefSig);
            }
        }

        /// <summary>
        /// The combo order First, Last, All, Any (indices 0 to 3) must match the index switches in
        /// cboPages_SelectedIndexChanged and UpdateControls. Checklist item i stands for page i +
        /// 1.
        /// </summary>
        private void PopulatePagesList()
        {
            cboPages.Items.Clear();
            cboPages.Items.Add(PLM["RB_DLG_PDF_SIGNING_First"]);
            cboPages.Items.Add(PLM["RB_DLG_PDF_SIGNING_Last"]);
            cboPages.Items.Add(PLM["RB_DLG_PDF_SIGNING_All"]);
            cboPages.Items.Add(PLM["RB_DLG_PDF_SIGNING_ANY"]);
            cboPages.SelectedIndex = 0;

            for (int iPage = 1; iPage <= _pageCount; iPage++)
            {
                chklstPages.Items.Add(PLM["MF_RB_BTN_PAGE"] + " " + iPage.ToString());
            }
            chklstPages.Enabled = false;
        }

        /// <summary>
        /// Stores in Tag the page type that GatherEmptySignatureFieldInfo later casts back, and
        /// enables the checklist only for the Any choice. An index of -1 leaves Tag unchanged.
        /// </summary>
        private void cboPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cboPages.SelectedIndex)
            {
                case 0:
                    cboPages.Tag = SignaturePosition.PageType.FIRST;
                    chklstPages.Enabled = false;
                    break;
                case 1:
                    cboPages.Tag = SignaturePosition.PageType.LAST;
                    chklstPages.Enabled = false;
                    break;
                case 2:
                    cboPages.Tag = SignaturePosition.PageType.ALL;
                    chklstPages.Enabled = false;
                    break;
                case 3:
                    cboPages.Tag = SignaturePosition.PageType.ANY;
                    chklstPages.Enabled = true;
                    break;
            }
        }

        private void lstSavedFieldLocations_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// When gathering returns null, it has already shown a message, and the dialog stays open
        /// for another try.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            _emptySignatureField = GatherEmptySignatureFieldInfo();
            if (null == _emptySignatureField)
                return;

            DialogResult = DialogResult.OK;
            this.Close();
        }
        
        private void UncheckAllSelectedPages()
        {
            for (int i = 0; i < chklstPages.Items.Count; i++)
            {
                chklstPages.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// Example: with three fixed entries the boundary is 3, so indices 0 to 2 count as fixed
        /// and 3 onward as preferred. A boundary of -1 makes any selection count as fixed.
        /// </summary>
        private bool IsFixedSigFieldSelected()
        {
            int selectedIndex = lstSavedFieldLocations.SelectedIndex;
            if (selectedIndex != -1)
            {
                if (_firstPreferredSigFieldIndex == -1 || selectedIndex < _firstPreferredSigFieldIndex)
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }
        
        /// <summary>
        /// A fixed selection only redraws the preview and clears the page checks, leaving the combo
        /// as it was. A preferred selection copies its saved page type into the combo, which raises
        /// cboPages_SelectedIndexChanged and so updates Tag and the checklist's enabled state. For
        /// "any", the comma-separated PageNos is split, and empty pieces are skipped, so "2,,5,"
        /// gives pages 2 and 5. A piece that is not a number makes int.Parse throw.
        /// </summary>
        private void UpdateControls()
        {
            int selectedIndex = -1;
            if ((selectedIndex = lstSavedFieldLocations.SelectedIndex) == -1)
            {
                return;
            }
            if (IsFixedSigFieldSelected() == true)
            {
                ShowFixedFieldPreview(_fixedsignature[selectedIndex].Name);
                UncheckAllSelectedPages();
                return;
            }
            int prefSigIndex = selectedIndex - _firstPreferredSigFieldIndex;
            PreferredSignature prefSig = _prefferedSignature[prefSigIndex];
            // Disabled first, and re-enabled only by the "any" case below.
            chklstPages.Enabled = false;
            List<int> selectedPages = new List<int>();
            switch (prefSig.SignOnPages.PageType)
            {
                case PageType.First:
                    cboPages.SelectedIndex = 0;
                    break;
                case PageType.Last:
                    cboPages.SelectedIndex = 1;
                    break;
                case PageType.All:
                    cboPages.SelectedIndex = 2;
                    break;
                case PageType.any:
                    cboPages.SelectedIndex = 3;
                    chklstPages.Enabled = true;
                    string[] prefSigPages = prefSig.SignOnPages.PageNos.Split(new char[] { ',' });
                    foreach (string page in prefSigPages)
                    {
                        if (!string.IsNullOrEmpty(page))
                            selectedPages.Add(int.Parse(page));
                    }
                    break;
            }
            UncheckAllSelectedPages();
            for (int i = 0; i < selectedPages.Count; i++)
            {
                // Page n is checklist item n - 1, because the checklist was filled starting from
                // page 1. Pages this document lacks are skipped.
                if (selectedPages[i] <= chklstPages.Items.Count)
                    chklstPages.SetItemChecked(selectedPages[i] - 1, true);
            }
            ShowPreferredFieldPreview(prefSig);
        }

        /// <summary>
        /// Maps the saved rectangle onto the preview in proportion to the page. Each coordinate
        /// becomes a percentage of the page size and then that percentage of the preview size.
        /// Example: page 612 wide and 792 high, X 306 and Y 396, preview 147 by 173. That gives 50%
        /// each, which lands at (73, 86) after the int cast truncates 73.5 and 86.5.
        /// </summary>
        private void ShowPreferredFieldPreview(PreferredSignature prefSig)
        {
            Bitmap imgPreview = new Bitmap(picPreview.Width, picPreview.Height);
            Graphics g = Graphics.FromImage(imgPreview);
            g.FillRectangle(Brushes.White, 0, 0, imgPreview.Width, imgPreview.Height);
            g.DrawRectangle(new Pen(Color.Black), 0, 0, imgPreview.Width - 1, imgPreview.Height - 1);
            int selectedPage = -1;

            // One page is chosen to measure against. First and All use page 1, Last uses
            // _pageCount, and "any" uses the first non-empty entry of PageNos.
            switch (prefSig.SignOnPages.PageType)
            {
                case PageType.First:
                    selectedPage = 1;
                    break;
                case PageType.Last:
                    selectedPage = _pageCount;
                    break;
                case PageType.All:
                    selectedPage = 1;
                    break;
                case PageType.any:
                    string[] prefSigPages = prefSig.SignOnPages.PageNos.Split(new char[] { ',' });
                    foreach (string page in prefSigPages)
                    {
                        if (string.IsNullOrEmpty(page))
                            continue;
                        selectedPage = int.Parse(page);
                        break;
                    }
                    break;
            }

            // With no page of this document to measure against, only the blank page outline is
            // shown.
            if (selectedPage < 1 || selectedPage > _pageCount)
            {
                DrawPreviewBackground();
                return;
            }

            // The page bounds used for scaling come from the page of the source PDF chosen above.
            PdfDocument document = new PdfDocument(_sourcePdf, "");
            RectangleF pageRect = document.GetPageBounds(selectedPage);
            RectangleF rectPrefSig = new RectangleF((float)prefSig.Position.X, (float)prefSig.Position.Y, (float)prefSig.Position.Width, (float)prefSig.Position.Height);

            // A saved rectangle lying wholly off the measured page has no place in the preview, so
            // only the outline is drawn.
            if (pageRect.IntersectsWith(rectPrefSig) == false)
            {
                DrawPreviewBackground();
                return;
            }

            // Y is scaled from the top of the preview, just as X is from its left.
            double widthOffset = (double)prefSig.Position.X / (double)pageRect.Width * 100;
            double heightOffset = (double)prefSig.Position.Y / (double)pageRect.Height * 100;
            double width = (double)prefSig.Position.Width / (double)pageRect.Width * 100;
            double height = (double)prefSig.Position.Height / (double)pageRect.Height * 100;

            double widthOffsetPreview = widthOffset / 100 * (double)picPreview.Width;
            double heightOffsetPreview = heightOffset / 100 * (double)picPreview.Height;
            double widthPreview = width / 100 * (double)picPreview.Width;
            double heightPreview = height / 100 * (double)picPreview.Height;
            g.DrawRectangle(new Pen(Color.Black), (int)widthOffsetPreview, (int)heightOffsetPreview, (int)widthPreview, (int)heightPreview);
            picPreview.Image = imgPreview;
        }

        /// <summary>
        /// Draws a 28 by 18 square 10 pixels inside the matching border. At the designer size of
        /// 147 by 173, TopRight starts at (109, 10) and BottomRight at (109, 145). Center starts at
        /// (73 - 14, 86 - 9) = (59, 77), using integer division.
        /// </summary>
        private void ShowFixedFieldPreview(PDFSnS.XML.FixedSignatureName loc)
        {
            Bitmap imgPreview = new Bitmap(picPreview.Width, picPreview.Height);
            Graphics g = Graphics.FromImage(imgPreview);
            g.FillRectangle(Brushes.White, 0, 0, imgPreview.Width, imgPreview.Height);

            g.DrawRectangle(new Pen(Color.Black), 0, 0, imgPreview.Width - 1, imgPreview.Height - 1);

            Point p = new Point();
            switch (loc)
            {
                case PDFSnS.XML.FixedSignatureName.TopLeft:
                    p = new Point(_distanceFromBoundry, _distanceFromBoundry);
                    break;
                case PDFSnS.XML.FixedSignatureName.TopRight:
                    p = new Point(imgPreview.Width - _distanceFromBoundry - _littleSquareWidth, _distanceFromBoundry);
                    break;
                case PDFSnS.XML.FixedSignatureName.BottomLeft:
                    p = new Point(_distanceFromBoundry, imgPreview.Height - _distanceFromBoundry - _littleSquareHeight);
                    break;
                case PDFSnS.XML.FixedSignatureName.BottomRight:
                    p = new Point(imgPreview.Width - _distanceFromBoundry - _littleSquareWidth, imgPreview.Height - _distanceFromBoundry - _littleSquareHeight);
                    break;
                case PDFSnS.XML.FixedSignatureName.Center:
                    p = new Point(imgPreview.Width / 2 - _littleSquareWidth / 2, imgPreview.Height / 2 - _littleSquareHeight / 2);
                    break;
            }

            g.DrawRectangle(new Pen(Color.Black), p.X, p.Y, _littleSquareWidth, _littleSquareHeight);
            picPreview.Image = imgPreview;
        }
        
        /// <summary>
        /// Returns null after a message box when no location is selected or the combo has no
        /// selection. A fixed choice maps to its default position with the name "signature-1". A
        /// preferred choice becomes CUSTOM with its saved rectangle and its own name. Pages then
        /// follow the combo's Tag. First gives {1}, Last gives {_pageCount}, All gives 1 through
        /// _pageCount, and Any gives the checked pages, which can be an empty array.
        /// </summary>
        private EmptySignatureField GatherEmptySignatureFieldInfo()
        {
            EmptySignatureField emptySigField = new EmptySignatureField();
            emptySigField.Position = new SignaturePosition();
            bool isFixedSigField = false;
            int prefSigFieldSelectedIndex = -1;
            int selectedIndex = lstSavedFieldLocations.SelectedIndex;
            if (selectedIndex != -1)
            {
                isFixedSigField = IsFixedSigFieldSelected();
                if (isFixedSigField == false)
                {
                    prefSigFieldSelectedIndex = selectedIndex - _firstPreferredSigFieldIndex;
                }
            }
            else
            {
                MessageBox.Show("Please select a saved field location.");
                return null;
            }
            if (isFixedSigField == true)
            {
                switch (_fixedsignature[selectedIndex].Name)
                {
                    case FixedSignatureName.TopRight:
                        emptySigField.Position.Position = SignaturePosition.DefaultSignaturePosition.TOP_RIGHT;
                        break;
                    case FixedSignatureName.TopLeft:
                        emptySigField.Position.Position = SignaturePosition.DefaultSignaturePosition.TOP_LEFT;
                        break;
                    case FixedSignatureName.BottomRight:
                        emptySigField.Position.Position = SignaturePosition.DefaultSignaturePosition.BOTTOM_RIGHT;
                        break;
                    case FixedSignatureName.BottomLeft:
                        emptySigField.Position.Position = SignaturePosition.DefaultSignaturePosition.BOTTOM_LEFT;
                        break;
                    case FixedSignatureName.Center:
                        emptySigField.Position.Position = SignaturePosition.DefaultSignaturePosition.CENTER;
                        break;
                }
                emptySigField.Name = "signature-1";
            }
            else
            {
                emptySigField.Position.Position = SignaturePosition.DefaultSignaturePosition.CUSTOM;
                PreferredSignature prefSig = _prefferedSignature[prefSigFieldSelectedIndex];
                emptySigField.Position.Rect = new RectangleF((float)prefSig.Position.X, (float)prefSig.Position.Y, (float)prefSig.Position.Width, (float)prefSig.Position.Height);
                emptySigField.Name = prefSig.Name;
            }
            if (cboPages.SelectedIndex != -1)
            {
                // The cast relies on cboPages_SelectedIndexChanged having set Tag, which the
                // constructor ensures.
                switch ((SignaturePosition.PageType)cboPages.Tag)
                {
                    case SignaturePosition.PageType.FIRST:
                        {
                            emptySigField.Position.Page = SignaturePosition.PageType.FIRST;
                            emptySigField.Position.Pages = new int[] { 1 };
                            break;
                        }
                    case SignaturePosition.PageType.LAST:
                        {
                            emptySigField.Position.Page = SignaturePosition.PageType.LAST;
                            emptySigField.Position.Pages = new int[] { _pageCount };
                            break;
                        }
                    case SignaturePosition.PageType.ALL:
                        {
                            emptySigField.Position.Page = SignaturePosition.PageType.ALL;
                            emptySigField.Position.Pages = new int[_pageCount];
                            for (int i = 0; i < _pageCount; i++)
                            {
                                emptySigField.Position.Pages[i] = i + 1;
                            }
                            break;
                        }
                    case SignaturePosition.PageType.ANY:
                        {
                            emptySigField.Position.Page = SignaturePosition.PageType.ANY;
                            // destIndex moves only on checked items, so the pages come out in
                            // ascending order. Example: checked items 1 and 3 give {2, 4}.
                            emptySigField.Position.Pages = new int[chklstPages.CheckedItems.Count];
                            for (int index = 0, destIndex = 0; index < chklstPages.Items.Count; index++)
                            {
                                if (chklstPages.GetItemCheckState(index) == CheckState.Checked)
                                {
                                    emptySigField.Position.Pages[destIndex++] = index + 1;
                                }
                            }
                            break;
                        }
                }
            }
            else
            {
                MessageBox.Show("Please select pages where you want to create the empty field.");
                return null;
            }
            return emptySigField;
        }

        
        /// <summary>
        /// Builds the iText rectangle from its corner values (Left, Top + Height) and (Left +
        /// Width, Top), with no page flip. Example: x 10, y 20, width 100, height 50 gives (10, 70,
        /// 110, 20).
        /// </summary>
        private iTextSharp.text.Rectangle RectangleFToITextRectangle(RectangleF rectf)
        {
            return new iTextSharp.text.Rectangle(rectf.Left, rectf.Top + rectf.Height, rectf.Left + rectf.Width, rectf.Top);
        }
        
        /// <summary>
        /// Places a 200 by 100 rectangle on the page in top-left-origin coordinates for the chosen
        /// default position, then converts it to PDF coordinates. Example on a 612 by 792 page:
        /// TOP_RIGHT starts at (412, 0). CENTER starts at (306 - 100, 396 - 50) = (206, 346).
        /// CUSTOM passes customPosition through, and any other value returns null.
        /// </summary>
        private iTextSharp.text.Rectangle GetSignaturePositionRect(SignaturePosition.DefaultSignaturePosition defaultPosition, RectangleF customPosition, iTextSharp.text.Rectangle pageSize)
        {
            RectangleF rect = new RectangleF(0, 0, 200, 100);
            switch (defaultPosition)
            {
                case SignaturePosition.DefaultSignaturePosition.TOP_LEFT:
                    return ScreenRectToPDFRect(rect, pageSize);
                case SignaturePosition.DefaultSignaturePosition.TOP_RIGHT:
                    return ScreenRectToPDFRect(new RectangleF(pageSize.Width - rect.Width, 0, 200, 100), pageSize);
                case SignaturePosition.DefaultSignaturePosition.CENTER:
                    {
                        Point pageCenter = new Point((int)pageSize.Width / 2, (int)pageSize.Height / 2);
                        Point rectCenter = new Point((int)rect.Width / 2, (int)rect.Height / 2);
                        return ScreenRectToPDFRect(new RectangleF(pageCenter.X - rectCenter.X, pageCenter.Y - rectCenter.Y, 200, 100), pageSize);
                    }
                case SignaturePosition.DefaultSignaturePosition.BOTTOM_LEFT:
                    return ScreenRectToPDFRect(new RectangleF(0, pageSize.Height - rect.Height, 200, 100), pageSize);
                case SignaturePosition.DefaultSignaturePosition.BOTTOM_RIGHT:
                    return ScreenRectToPDFRect(new RectangleF(pageSize.Width - rect.Width, pageSize.Height - rect.Height, 200, 100), pageSize);
                case SignaturePosition.DefaultSignaturePosition.CUSTOM:
                    return ScreenRectToPDFRect(customPosition, pageSize);
            }
            return null;
        }
        
        /// <summary>
        /// Flips the y axis, since screen y grows downward from the page top while PDF y grows
        /// upward. The x values are shifted by the page's left edge, and every value is truncated
        /// to int. Example: page (0, 0, 612, 792) and rect x 412, y 0, width 200, height 100 give
        /// (412, 692, 612, 792).
        /// </summary>
        private static iTextSharp.text.Rectangle ScreenRectToPDFRect(RectangleF rect, iTextSharp.text.Rectangle pageSize)
        {
            return new iTextSharp.text.Rectangle((int)(rect.Left + pageSize.Left), (int)(pageSize.Top - rect.Bottom), (int)(rect.Right + pageSize.Left), (int)(pageSize.Top - rect.Top));
        }

        /// <summary>
        /// Draws the same white fill and outline as the other previews, with no field marked, for
        /// cases with nothing to place.
        /// </summary>
        private void DrawPreviewBackground()
        {
            Bitmap imgPreview = new Bitmap(picPreview.Width, picPreview.Height);
            Graphics g = Graphics.FromImage(imgPreview);
            g.FillRectangle(Brushes.White, 0, 0, imgPreview.Width, imgPreview.Height);

            g.DrawRectangle(new Pen(Color.Black), 0, 0, imgPreview.Width - 1, imgPreview.Height - 1);
            picPreview.Image = imgPreview;
        }

        /// <summary>
        /// Escape also reaches this handler, because the designer makes btnCancel the form's
        /// CancelButton.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a three-column table: the saved locations list, then a page panel holding the
        /// combo, a label and the checklist, then the preview with OK and Cancel below it. It also
        /// wires the two SelectedIndexChanged handlers and both click handlers. The constructor's
        /// later steps depend on these handlers. AcceptButton makes Enter run btnOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lstSavedFieldLocations = new System.Windows.Forms.ListBox();
            this.picPreview = new System.Windows.Forms.PictureBox();
            this.lblSavedFieldLocations = new System.Windows.Forms.Label();
            this.lblPages = new System.Windows.Forms.Label();
            this.lblPreview = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cboPages = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chklstPages = new System.Windows.Forms.CheckedListBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.35799F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.64201F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 152F));
            this.tableLayoutPanel1.Controls.Add(this.lstSavedFieldLocations, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.picPreview, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSavedFieldLocations, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblPages, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblPreview, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 2, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 88.5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(506, 237);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lstSavedFieldLocations
            // 
            this.lstSavedFieldLocations.FormattingEnabled = true;
            this.lstSavedFieldLocations.Location = new System.Drawing.Point(3, 23);
            this.lstSavedFieldLocations.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lstSavedFieldLocations.Name = "lstSavedFieldLocations";
            this.lstSavedFieldLocations.Size = new System.Drawing.Size(172, 173);
            this.lstSavedFieldLocations.TabIndex = 1;
            this.lstSavedFieldLocations.SelectedIndexChanged += new System.EventHandler(this.lstSavedFieldLocations_SelectedIndexChanged);
            // 
            // picPreview
            // 
            this.picPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picPreview.Location = new System.Drawing.Point(356, 23);
            this.picPreview.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.picPreview.Name = "picPreview";
            this.picPreview.Size = new System.Drawing.Size(147, 173);
            this.picPreview.TabIndex = 3;
            this.picPreview.TabStop = false;
            // 
            // lblSavedFieldLocations
            // 
            this.lblSavedFieldLocations.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSavedFieldLocations.AutoSize = true;
            this.lblSavedFieldLocations.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSavedFieldLocations.Location = new System.Drawing.Point(3, 10);
            this.lblSavedFieldLocations.Name = "lblSavedFieldLocations";
            this.lblSavedFieldLocations.Size = new System.Drawing.Size(112, 13);
            this.lblSavedFieldLocations.TabIndex = 4;
            this.lblSavedFieldLocations.Text = "Saved Field Locations";
            // 
            // lblPages
            // 
            this.lblPages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPages.AutoSize = true;
            this.lblPages.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPages.Location = new System.Drawing.Point(181, 10);
            this.lblPages.Name = "lblPages";
            this.lblPages.Size = new System.Drawing.Size(79, 13);
            this.lblPages.TabIndex = 5;
            this.lblPages.Text = "Page Selection";
            // 
            // lblPreview
            // 
            this.lblPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPreview.AutoSize = true;
            this.lblPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPreview.Location = new System.Drawing.Point(356, 10);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(45, 13);
            this.lblPreview.TabIndex = 6;
            this.lblPreview.Text = "Preview";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.cboPages, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.chklstPages, 0, 2);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(181, 23);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 57.77778F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 42.22222F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(169, 173);
            this.tableLayoutPanel2.TabIndex = 7;
            // 
            // cboPages
            // 
            this.cboPages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPages.FormattingEnabled = true;
            this.cboPages.Location = new System.Drawing.Point(3, 0);
            this.cboPages.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.cboPages.Name = "cboPages";
            this.cboPages.Size = new System.Drawing.Size(163, 21);
            this.cboPages.TabIndex = 0;
            this.cboPages.SelectedIndexChanged += new System.EventHandler(this.cboPages_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select Pages:";
            // 
            // chklstPages
            // 
            this.chklstPages.FormattingEnabled = true;
            this.chklstPages.Location = new System.Drawing.Point(3, 48);
            this.chklstPages.Margin = new System.Windows.Forms.Padding(3, 1, 3, 0);
            this.chklstPages.Name = "chklstPages";
            this.chklstPages.Size = new System.Drawing.Size(163, 124);
            this.chklstPages.TabIndex = 2;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51.04895F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48.95105F));
            this.tableLayoutPanel3.Controls.Add(this.btnOK, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnCancel, 1, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(353, 204);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(153, 29);
            this.tableLayoutPanel3.TabIndex = 8;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOK.Location = new System.Drawing.Point(2, 0);
            this.btnOK.Margin = new System.Windows.Forms.Padding(2, 0, 1, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(74, 29);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(80, 0);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(1, 0, 2, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(71, 29);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // EmptySignatureFieldInputForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(513, 242);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmptySignatureFieldInputForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF Sign&Seal - Create blank signature fields on";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        
        System.ComponentModel.IContainer components = null;
        TableLayoutPanel tableLayoutPanel1;
        ListBox lstSavedFieldLocations;
        PictureBox picPreview;
        Label lblSavedFieldLocations;
        Label lblPages;
        Label lblPreview;
        TableLayoutPanel tableLayoutPanel2;
        ComboBox cboPages;
        Label label1;
        CheckedListBox chklstPages;
        TableLayoutPanel tableLayoutPanel3;
        Button btnOK;
        Button btnCancel;


    }
}
