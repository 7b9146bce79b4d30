/*
 * Runs the main search window. The constructor builds a model and a controller over that same
 * model, subscribes to the model's five events, lists each maker's name in the search-type box and
 * then loads preferences. Search requests go to the controller, and what changes on screen comes
 * back through the model's events. A pattern request is answered with a message box, and OK on it
 * calls ConfirmedStartProcessing with the pattern and type that the answer carries. Closing the
 * window cancels any search and saves the current type for the next start.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BriviZo
{
    /// <summary>
    /// The main window. It passes the user's requests to the controller and shows what the model
    /// reports through its events. Progress and completion come on the worker thread and are
    /// marshalled back to the UI thread.
    /// </summary>
    public class FrmWordFind : Form
    {
        private MenuStrip mnuMain;
        private ToolStripMenuItem mnuHelp;
        private ToolStripMenuItem mnuRegistration;
        private ToolStripMenuItem mnuAbout;
        private Label lblSearchType;
        private ComboBox cboSearchType;
        private Label lblTypeDesc;
        private Label lblPatternDesc;
        private Label lblPattern;
        private TextBox txtPattern;
        private Button cmdSearch;
        private Button cmdCancel;
        private ProgressBar prgSearch;
        private ListBox lstResults;
        private Label lblStatus;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Holds the search state and raises every event this window reacts to; the controller
        /// works on this same instance.
        /// </summary>
        private WordFinderModel _model;
        private WordComboController _controller;

        public FrmWordFind()
        {
            InitializeComponent();

            this.Text = AppInfo.appName + " " + AppInfo.getAppVerString();

            // The controller must get this exact model, or its changes would raise events that no
            // handler here is listening to.
            _model = new WordFinderModel();
            _controller = new WordComboController(_model);
            _model.WordFindTypeSetEvent += new EventHandler<WordFindEventArgsBase>(model_WordFindTypeSet);
            _model.WordFindPatternRequestEvent += new EventHandler<WordFindPatternRequestEventArgs>(model_WordFindPatternRequest);
            _model.WordFindProcessStartedEvent += new EventHandler<WordFindEventArgsBase>(model_WordFindProcessStarted);
            _model.WordFindCalculationProgressEvent += new EventHandler<WordFindPatternCalcProgressEventArgs>(model_WordFindCalculationProgress);
            _model.WordFindCalculationCompletionEvent += new EventHandler<WordFindCalculationCompletionEventArgs>(model_WordFindCalculationCompletion);

            // Items are the makers' names in the controller's order, and they are the strings
            // later passed to SetWordComboType; MainWindowTests expects "Word Jumble" then
            // "Crossword".
            foreach (WordComboMakerBase wcm in _controller.WordComboMakers)
            {
                cboSearchType.Items.Add(wcm.WordFindTypeName);
            }
            // Runs only after the handlers are attached and the list is filled, so anything the
            // model reports while preferences load reaches this window.
            _controller.LoadPrefs();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRegistration = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.lblSearchType = new System.Windows.Forms.Label();
            this.cboSearchType = new System.Windows.Forms.ComboBox();
            this.lblTypeDesc = new System.Windows.Forms.Label();
            this.lblPatternDesc = new System.Windows.Forms.Label();
            this.lblPattern = new System.Windows.Forms.Label();
            this.txtPattern = new System.Windows.Forms.TextBox();
            this.cmdSearch = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.prgSearch = new System.Windows.Forms.ProgressBar();
            this.lstResults = new System.Windows.Forms.ListBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.mnuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelp});
            this.mnuMain.Location = new System.Drawing.Point(0, 0);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Size = new System.Drawing.Size(460, 24);
            this.mnuMain.TabIndex = 0;
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRegistration,
            this.mnuAbout});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Text = "&Help";
            // 
            // mnuRegistration
            // 
            this.mnuRegistration.Name = "mnuRegistration";
            this.mnuRegistration.Text = "&Registration...";
            this.mnuRegistration.Click += new System.EventHandler(this.mnuRegistration_Click);
            // 
            // mnuAbout
            // 
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Text = "&About...";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // lblSearchType
            // 
            this.lblSearchType.Location = new System.Drawing.Point(12, 36);
            this.lblSearchType.Name = "lblSearchType";
            this.lblSearchType.Size = new System.Drawing.Size(92, 21);
            this.lblSearchType.TabIndex = 1;
            this.lblSearchType.Text = "Search type:";
            this.lblSearchType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboSearchType
            // 
            this.cboSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSearchType.Location = new System.Drawing.Point(110, 36);
            this.cboSearchType.Name = "cboSearchType";
            this.cboSearchType.Size = new System.Drawing.Size(200, 21);
            this.cboSearchType.TabIndex = 2;
            this.cboSearchType.SelectedIndexChanged += new System.EventHandler(this.cboSearchType_SelectedIndexChanged);
            // 
            // lblTypeDesc
            // 
            this.lblTypeDesc.Location = new System.Drawing.Point(12, 66);
            this.lblTypeDesc.Name = "lblTypeDesc";
            this.lblTypeDesc.Size = new System.Drawing.Size(436, 34);
            this.lblTypeDesc.TabIndex = 3;
            // 
            // lblPatternDesc
            // 
            this.lblPatternDesc.Location = new System.Drawing.Point(12, 104);
            this.lblPatternDesc.Name = "lblPatternDesc";
            this.lblPatternDesc.Size = new System.Drawing.Size(436, 48);
            this.lblPatternDesc.TabIndex = 4;
            // 
            // lblPattern
            // 
            this.lblPattern.Location = new System.Drawing.Point(12, 160);
            this.lblPattern.Name = "lblPattern";
            this.lblPattern.Size = new System.Drawing.Size(92, 21);
            this.lblPattern.TabIndex = 5;
            this.lblPattern.Text = "Pattern:";
            this.lblPattern.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPattern
            // 
            this.txtPattern.Location = new System.Drawing.Point(110, 160);
            this.txtPattern.Name = "txtPattern";
            this.txtPattern.Size = new System.Drawing.Size(154, 21);
            this.txtPattern.TabIndex = 6;
            // 
            // cmdSearch
            // 
            this.cmdSearch.Location = new System.Drawing.Point(272, 158);
            this.cmdSearch.Name = "cmdSearch";
            this.cmdSearch.Size = new System.Drawing.Size(84, 25);
            this.cmdSearch.TabIndex = 7;
            this.cmdSearch.Text = "Search";
            this.cmdSearch.Click += new System.EventHandler(this.cmdSearch_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Enabled = false;
            this.cmdCancel.Location = new System.Drawing.Point(364, 158);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(84, 25);
            this.cmdCancel.TabIndex = 8;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // prgSearch
            // 
            this.prgSearch.Location = new System.Drawing.Point(12, 194);
            this.prgSearch.Name = "prgSearch";
            this.prgSearch.Size = new System.Drawing.Size(436, 18);
            this.prgSearch.TabIndex = 9;
            // 
            // lstResults
            // 
            this.lstResults.Location = new System.Drawing.Point(12, 220);
            this.lstResults.Name = "lstResults";
            this.lstResults.Size = new System.Drawing.Size(436, 199);
            this.lstResults.TabIndex = 10;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 426);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(436, 34);
            this.lblStatus.TabIndex = 11;
            // 
            // FrmWordFind
            // 
            this.AcceptButton = this.cmdSearch;
            this.ClientSize = new System.Drawing.Size(460, 468);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lstResults);
            this.Controls.Add(this.prgSearch);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdSearch);
            this.Controls.Add(this.txtPattern);
            this.Controls.Add(this.lblPattern);
            this.Controls.Add(this.lblPatternDesc);
            this.Controls.Add(this.lblTypeDesc);
            this.Controls.Add(this.cboSearchType);
            this.Controls.Add(this.lblSearchType);
            this.Controls.Add(this.mnuMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.mnuMain;
            this.MaximizeBox = false;
            this.Name = "FrmWordFind";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmWordFind_FormClosing);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void cboSearchType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list holds only the makers' names, so the selected item is always one of those
            // strings.
            _controller.SetWordComboType((string)cboSearchType.SelectedItem);
        }

        private void cmdSearch_Click(object sender, EventArgs e)
        {
            // The text goes unchecked to the controller, which answers through the pattern-request
            // event, with either an error message or a message the user must confirm.
            _controller.ProposePatternToProcess(txtPattern.Text);
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            _controller.CancelProcessing();
        }

        private void mnuRegistration_Click(object sender, EventArgs e)
        {
            // The using block disposes the registration dialog once the modal call returns.
            using (frmReg reg = new frmReg())
            {
                reg.ShowDialog(this);
            }
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            MessageBox.Show(AppInfo.appName + "\r\nVersion " + AppInfo.getAppVerString() + "\r\n\r\n" + AppInfo.getCopyright(),
                "About " + AppInfo.appName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Cancels a running search and remembers the current search type for the next start.
        /// </summary>
        private void FrmWordFind_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling first stops a running search before the window goes away.
            _controller.CancelProcessing();

            Prefs prefs = new Prefs();
            // Only the search type is saved. SaveToDisk reports success as a bool, which is not
            // checked here, so a failed save does not stop the window from closing.
            prefs.LastWordComboType = _model.WordComboType;
            prefs.SaveToDisk();
        }

        private void model_WordFindTypeSet(object sender, WordFindEventArgsBase e)
        {
            cboSearchType.SelectedItem = e.WordFindType;
            lblTypeDesc.Text = e.WordFindDesc;
            lblPatternDesc.Text = e.WordFindPatternDesc;
        }

        private void model_WordFindPatternRequest(object sender, WordFindPatternRequestEventArgs e)
        {
            // An error answer only shows its message and never starts a search.
            if (e.PatternReqResult == PatternRequestResult.Error)
            {
                MessageBox.Show(this, e.PatternRequestMsg, e.WordFindType, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (MessageBox.Show(this, e.PatternRequestMsg, e.WordFindType, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {
                // The pattern and type come from the answer, not from the current controls;
                // SearchTests shows that a start whose type is no longer current is dropped.
                _controller.ConfirmedStartProcessing(e.WordFindPattern, e.WordFindType);
            }
        }

        private void model_WordFindProcessStarted(object sender, WordFindEventArgsBase e)
        {
            // Clears the last results and swaps the buttons. Search stays disabled until the
            // completion handler turns it back on.
            lstResults.Items.Clear();
            lblStatus.Text = "Searching...";
            prgSearch.Value = 0;
            cmdSearch.Enabled = false;
            cmdCancel.Enabled = true;
        }

        private void model_WordFindCalculationProgress(object sender, WordFindPatternCalcProgressEventArgs e)
        {
            // Progress is a fraction, so 0.37 gives 37. It is worked out on the worker thread, and
            // the delegate captures only the int.
            int percent = (int)(e.Progress * 100);
            RunOnUiThread(delegate { prgSearch.Value = percent; });
        }

        /// <summary>
        /// Copies the words on the worker thread, since a new run clears the model's list.
        /// </summary>
        private void model_WordFindCalculationCompletion(object sender, WordFindCalculationCompletionEventArgs e)
        {
            List<string> words = new List<string>(e.WordsFound);
            // Result and error text are read into locals as well, so the queued delegate touches
            // nothing of the event arguments.
            PatternCompleteResult result = e.Result;
            string errorDesc = e.ErrorDesc;
            RunOnUiThread(delegate
            {
                // The found words are shown whatever the outcome, so a cancelled search still
                // lists what it found before stopping.
                lstResults.Items.Clear();
                lstResults.Items.AddRange(words.ToArray());
                // Only a finished search fills the bar, because progress reports stay below 1.0. A
                // cancelled search leaves the bar where it was, and any other result shows the
                // model's error text.
                if (result == PatternCompleteResult.CompletedOk)
                {
                    prgSearch.Value = prgSearch.Maximum;
                    lblStatus.Text = String.Format("Words found: {0}", words.Count);
                }
                else if (result == PatternCompleteResult.Cancelled)
                    lblStatus.Text = String.Format("Search cancelled. Words found before then: {0}", words.Count);
                else
                    lblStatus.Text = errorDesc;
                // Runs for every outcome, so the window is always ready for the next search.
                cmdSearch.Enabled = true;
                cmdCancel.Enabled = false;
            });
        }

        /// <summary>
        /// The worker may still report after the window has closed; that report is dropped.
        /// </summary>
        private void RunOnUiThread(MethodInvoker method)
        {
            try
            {
                // BeginInvoke queues the delegate on the UI thread and returns at once, so the
                // worker never waits for the window.
                BeginInvoke(method);
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
