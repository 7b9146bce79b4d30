/*
 * Shows registration status and checks a name and registration code by writing their characters as
 * byte values into row 0 of a 48×48 24-bit bitmap and reading them back. setIconP loads three
 * saved lines from a file under local application data into that bitmap. processImageP then checks
 * the blue-channel text against one of two code formats. It marks pixel (47,47) dark green on
 * success or black on failure, and on success can rewrite the same file. cmdProcessRegInfo_Click
 * runs the same path from the text boxes and reads that marker pixel to decide the outcome, while
 * GetStartDay keeps a day count in several hidden files across user folders.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;

namespace BriviZo
{
	public class frmReg : Form
	{
		private GroupBox grpRegInfo;
		private Label label1;
		private TextBox txtFname;
		private Label label2;
		private Label label3;
		private Button cmdProcessRegInfo;
		private Label lblRegTitle;
		private LinkLabel lnkPurchase;
		private Button cmdClose;
		private Label lblThanks;
		private TextBox txtRegCode;
		private TextBox txtLname;
		private Label lblPurchaseUsOnline;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Counts failed registration attempts on this form instance; the eleventh failure exits
		/// the application.
		/// </summary>
		private int numWrongReg = 0;
		private Label lblImageP;

		/// <summary>
		/// Set to the link text by the constructor; the click handler opens lnkPurchase.Text
		/// directly rather than reading this field.
		/// </summary>
		private string linkTarget = "";

		/// <summary>
		/// At 24 bits per pixel each colour channel holds one stored byte exactly, so text
		/// round-trips unchanged. Row 0 carries up to 48 characters per channel, and pixel (47,47)
		/// carries the validation result.
		/// </summary>
		private Bitmap bmpIconP = new Bitmap(48, 48, PixelFormat.Format24bppRgb);


		public frmReg()
		{
		    //
		    // Required for Windows Form Designer support
		    //
		    InitializeComponent();

		    // Puts lblThanks in the same spot as the process button, so the message takes the
		    // button's place once the button is hidden.
		    lblThanks.Top = cmdProcessRegInfo.Top;
		    lblThanks.Width = cmdProcessRegInfo.Width;
		    lblThanks.Height = lblThanks.Height;
		    lblThanks.Left = cmdProcessRegInfo.Left;

		    bmpIconP = new Bitmap(48,48, PixelFormat.Format24bppRgb);
		    // Must run before processImageP so a saved registration is in the bitmap before it is
		    // checked; passing true lets a valid one be written back to the file.
		    setIconP();

		    processImageP(true);

		    this.Text = "Registration";
		    lblRegTitle.Text = AppInfo.appName + " Registration";

		    string currImageStrR = "";
		    string currImageStrG = "";
		    string currImageStrB = "";
		    for (int xh=0; xh < 48; xh++)
		    {
		        byte redr = bmpIconP.GetPixel(xh,0).R;
		        byte redg = bmpIconP.GetPixel(xh,0).G;
		        byte redb = bmpIconP.GetPixel(xh,0).B;
		        if (redr != 0)
		            currImageStrR += System.Convert.ToChar(redr).ToString();
		        if (redg != 0)
		            currImageStrG += System.Convert.ToChar(redg).ToString();
		        if (redb != 0)
		            currImageStrB += System.Convert.ToChar(redb).ToString();
		    }

		    // These assignments override whatever was loaded, so the form always shows the
		    // complimentary text with input disabled and the process button hidden.
		    txtFname.Text = "Complimentary";
		    txtLname.Text = "Complimentary";
		    txtRegCode.Text = "Complimentary";

		    txtFname.Enabled = false;
		    txtLname.Enabled = false;
		    txtRegCode.Enabled = false;

		    lblThanks.Visible = true;
		    lblThanks.Text = "Complimentary version";
		    cmdProcessRegInfo.Visible = false;

		    lblPurchaseUsOnline.Text = "Visit us online for updates and information:";
		    lnkPurchase.Text = "https://www.vendor.example";
		    linkTarget = lnkPurchase.Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		    if( disposing )
		    {
		        if (components != null) 
		        {
		            components.Dispose();
		        }
		    }
		    base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReg));
		    this.grpRegInfo = new System.Windows.Forms.GroupBox();
		    this.lblThanks = new System.Windows.Forms.Label();
		    this.cmdProcessRegInfo = new System.Windows.Forms.Button();
		    this.txtRegCode = new System.Windows.Forms.TextBox();
		    this.label3 = new System.Windows.Forms.Label();
		    this.txtLname = new System.Windows.Forms.TextBox();
		    this.label2 = new System.Windows.Forms.Label();
		    this.txtFname = new System.Windows.Forms.TextBox();
		    this.label1 = new System.Windows.Forms.Label();
		    this.lblRegTitle = new System.Windows.Forms.Label();
		    this.lblPurchaseUsOnline = new System.Windows.Forms.Label();
		    this.lnkPurchase = new System.Windows.Forms.LinkLabel();
		    this.cmdClose = new System.Windows.Forms.Button();
		    this.lblImageP = new System.Windows.Forms.Label();
		    this.grpRegInfo.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // grpRegInfo
		    // 
		    this.grpRegInfo.Controls.Add(this.lblThanks);
		    this.grpRegInfo.Controls.Add(this.cmdProcessRegInfo);
		    this.grpRegInfo.Controls.Add(this.txtRegCode);
		    this.grpRegInfo.Controls.Add(this.label3);
		    this.grpRegInfo.Controls.Add(this.txtLname);
		    this.grpRegInfo.Controls.Add(this.label2);
		    this.grpRegInfo.Controls.Add(this.txtFname);
		    this.grpRegInfo.Controls.Add(this.label1);
		    this.grpRegInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.grpRegInfo.Location = new System.Drawing.Point(13, 65);
		    this.grpRegInfo.Name = "grpRegInfo";
		    this.grpRegInfo.Size = new System.Drawing.Size(432, 212);
		    this.grpRegInfo.TabIndex = 0;
		    this.grpRegInfo.TabStop = false;
		    this.grpRegInfo.Text = "Registration information";
		    // 
		    // lblThanks
		    // 
		    this.lblThanks.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.lblThanks.ForeColor = System.Drawing.Color.Red;
		    this.lblThanks.Location = new System.Drawing.Point(29, 166);
		    this.lblThanks.Name = "lblThanks";
		    this.lblThanks.Size = new System.Drawing.Size(374, 19);
		    this.lblThanks.TabIndex = 7;
		    this.lblThanks.Text = "label5";
		    this.lblThanks.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		    this.lblThanks.Click += new System.EventHandler(this.lblThanks_Click);
		    // 
		    // cmdProcessRegInfo
		    // 
		    this.cmdProcessRegInfo.Cursor = System.Windows.Forms.Cursors.Hand;
		    this.cmdProcessRegInfo.Location = new System.Drawing.Point(29, 166);
		    this.cmdProcessRegInfo.Name = "cmdProcessRegInfo";
		    this.cmdProcessRegInfo.Size = new System.Drawing.Size(374, 28);
		    this.cmdProcessRegInfo.TabIndex = 6;
		    this.cmdProcessRegInfo.Text = "Process Registration Information";
		    this.cmdProcessRegInfo.Click += new System.EventHandler(this.cmdProcessRegInfo_Click);
		    // 
		    // txtRegCode
		    // 
		    this.txtRegCode.Location = new System.Drawing.Point(144, 120);
		    this.txtRegCode.Name = "txtRegCode";
		    this.txtRegCode.Size = new System.Drawing.Size(259, 23);
		    this.txtRegCode.TabIndex = 2;
		    // 
		    // label3
		    // 
		    this.label3.Location = new System.Drawing.Point(10, 120);
		    this.label3.Name = "label3";
		    this.label3.Size = new System.Drawing.Size(124, 18);
		    this.label3.TabIndex = 4;
		    this.label3.Text = "Registration code:";
		    this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		    // 
		    // txtLname
		    // 
		    this.txtLname.Location = new System.Drawing.Point(144, 83);
		    this.txtLname.Name = "txtLname";
		    this.txtLname.Size = new System.Drawing.Size(259, 23);
		    this.txtLname.TabIndex = 1;
		    // 
		    // label2
		    // 
		    this.label2.Location = new System.Drawing.Point(19, 83);
		    this.label2.Name = "label2";
		    this.label2.Size = new System.Drawing.Size(115, 19);
		    this.label2.TabIndex = 2;
		    this.label2.Text = "Last name:";
		    this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		    // 
		    // txtFname
		    // 
		    this.txtFname.Location = new System.Drawing.Point(144, 46);
		    this.txtFname.Name = "txtFname";
		    this.txtFname.Size = new System.Drawing.Size(259, 23);
		    this.txtFname.TabIndex = 0;
		    // 
		    // label1
		    // 
		    this.label1.Location = new System.Drawing.Point(19, 46);
		    this.label1.Name = "label1";
		    this.label1.Size = new System.Drawing.Size(115, 19);
		    this.label1.TabIndex = 0;
		    this.label1.Text = "First name:";
		    this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		    // 
		    // lblRegTitle
		    // 
		    this.lblRegTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.lblRegTitle.ForeColor = System.Drawing.Color.Red;
		    this.lblRegTitle.Location = new System.Drawing.Point(18, 14);
		    this.lblRegTitle.Name = "lblRegTitle";
		    this.lblRegTitle.Size = new System.Drawing.Size(422, 37);
		    this.lblRegTitle.TabIndex = 2;
		    this.lblRegTitle.Text = "Currently NOT Registered";
		    this.lblRegTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		    // 
		    // lblPurchaseUsOnline
		    // 
		    this.lblPurchaseUsOnline.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.lblPurchaseUsOnline.ForeColor = System.Drawing.Color.Red;
		    this.lblPurchaseUsOnline.Location = new System.Drawing.Point(17, 292);
		    this.lblPurchaseUsOnline.Name = "lblPurchaseUsOnline";
		    this.lblPurchaseUsOnline.Size = new System.Drawing.Size(425, 18);
		    this.lblPurchaseUsOnline.TabIndex = 3;
		    this.lblPurchaseUsOnline.Text = "Purchase online at:";
		    this.lblPurchaseUsOnline.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		    // 
		    // lnkPurchase
		    // 
		    this.lnkPurchase.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.lnkPurchase.Location = new System.Drawing.Point(17, 318);
		    this.lnkPurchase.Name = "lnkPurchase";
		    this.lnkPurchase.Size = new System.Drawing.Size(425, 19);
		    this.lnkPurchase.TabIndex = 1;
		    this.lnkPurchase.TabStop = true;
		    this.lnkPurchase.Text = "linkLabel1";
		    this.lnkPurchase.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		    this.lnkPurchase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPurchase_LinkClicked);
		    // 
		    // cmdClose
		    // 
		    this.cmdClose.Location = new System.Drawing.Point(359, 351);
		    this.cmdClose.Name = "cmdClose";
		    this.cmdClose.Size = new System.Drawing.Size(86, 27);
		    this.cmdClose.TabIndex = 2;
		    this.cmdClose.Text = "Close";
		    this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
		    // 
		    // lblImageP
		    // 
		    this.lblImageP.Location = new System.Drawing.Point(115, 342);
		    this.lblImageP.Name = "lblImageP";
		    this.lblImageP.Size = new System.Drawing.Size(173, 27);
		    this.lblImageP.TabIndex = 7;
		    this.lblImageP.Tag = "";
		    this.lblImageP.Text = "JBK app";
		    this.lblImageP.Visible = false;
		    // 
		    // frmReg
		    // 
		    this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
		    this.AutoSize = true;
		    this.ClientSize = new System.Drawing.Size(382, 338);
		    this.Controls.Add(this.lblImageP);
		    this.Controls.Add(this.cmdClose);
		    this.Controls.Add(this.lnkPurchase);
		    this.Controls.Add(this.lblPurchaseUsOnline);
		    this.Controls.Add(this.lblRegTitle);
		    this.Controls.Add(this.grpRegInfo);
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		    this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		    this.MaximizeBox = false;
		    this.Name = "frmReg";
		    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		    this.Text = "Registration for Upgrade to Pro Edition";
		    this.Load += new System.EventHandler(this.frmReg_Load);
		    this.grpRegInfo.ResumeLayout(false);
		    this.grpRegInfo.PerformLayout();
		    this.ResumeLayout(false);

		}
		#endregion

		private void frmReg_Load(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Marks the link visited and passes its text to Process.Start; any exception is caught and
		/// shown as a message box instead of propagating.
		/// </summary>
		private void lnkPurchase_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
		    lnkPurchase.LinkVisited = true;
		    try
		    {
		        System.Diagnostics.Process.Start(lnkPurchase.Text);
		    }
		    catch
		    {
		        System.Windows.Forms.MessageBox.Show("Unable to open link to website.");
		    }
		}

		private void cmdProcessRegInfo_Click(object sender, System.EventArgs e)
		{
		    // GetLower45 caps each field at 45 characters, which keeps every character within the
		    // 48 pixels of row 0.
		    string fn = GetLower45(txtFname.Text);
		    string ln = GetLower45(txtLname.Text);
		    string rc = GetLower45(txtRegCode.Text);
		    // The first index selects a plane, the second is the character position and the third
		    // stays 0; which plane becomes which colour channel is decided by set24ImgPixels.
		    byte[,,] currImageArrP = new byte[3,48,48];
		    try
		    {
		        fn = fn.Trim();
		        for (int i2 = 0; i2 < fn.Length; i2++)
		        {
		            // Encoding.ASCII turns any non-ASCII character into '?', so each character
		            // becomes exactly one byte.
		            currImageArrP[2,i2,0] = System.Text.Encoding.ASCII.GetBytes(fn.Substring(i2,1))[0];
		        }
		        ln = ln.Trim();
		        for (int i2 = 0; i2 < ln.Length; i2++)
		        {
		            currImageArrP[1,i2,0] = System.Text.Encoding.ASCII.GetBytes(ln.Substring(i2,1))[0];
		        }
		        rc = rc.Trim();
		        for (int i2 = 0; i2 < rc.Length; i2++)
		        {
		            currImageArrP[0,i2,0] = System.Text.Encoding.ASCII.GetBytes(rc.Substring(i2,1))[0];
		        }
		        genImgUtil myGenImg = new genImgUtil();
		        myGenImg.set24ImgPixels(currImageArrP, bmpIconP);
		    }
		    catch
		    {
		    }

		    // Runs even if the block above threw, so it checks whatever the bitmap holds at that
		    // point.
		    processImageP(true);

		    // On success processImageP writes (0,100,0), where G equals R + 100. On failure it
		    // writes black, where G and R are both 0, so neither test passes.
		    if (bmpIconP.GetPixel(47, 47).G == bmpIconP.GetPixel(47, 47).R + 100 ||
		        bmpIconP.GetPixel(47, 47).G == bmpIconP.GetPixel(47, 47).R + 50)
		    {
		        // With -98, a readable app-data file switches the mode to -99. The five other
		        // marker files are then deleted, the app-data file is kept and the method returns
		        // before writing anything.
		        GetStartDay(-98);

		        frmSimpleMsg WaMsg = new frmSimpleMsg(true, "Thank you for registering " + AppInfo.appName + "!", "Registration Complete");
		        WaMsg.ShowDialog(this);
		        WaMsg.Close();
		        Close();
		    }
		    else
		    {
		        numWrongReg++;
		        frmSimpleMsg WaMsg = new frmSimpleMsg(false, "Invalid name and/or registration code.", "Invalid");
		        WaMsg.ShowDialog();

		        // The check follows the increment, so the exit happens on the eleventh failure,
		        // not the tenth.
		        if (numWrongReg > 10)
		        {
		            Application.Exit();
		        }
		    }



		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
		    Close();
		}

		private void lblThanks_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Builds the folder and file name from characters 0 and 2 of lblImageP.Text, the same path
		/// processImageP writes. It returns silently when the file is absent.
		/// </summary>
		private void setIconP()
		{
			string bli = lblImageP.Text;
			string lad = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			// Adds a trailing backslash only when it is missing, so the path is joined the same
			// way either way.
			if (lad.Substring(lad.Length - 1, 1) != "\\")
			    lad = lad + "\\";
			string curFnP = bli.Substring(0, 1) + bli.Substring(2, 1);
			string curFilepathP = lad + curFnP + "\\" + curFnP;

			bool useFileForIconP = System.IO.File.Exists(curFilepathP);
			if (!useFileForIconP)
				return;

			byte[,,] currImageArrP = new byte[3, 48, 48];
			try
			{
				System.IO.StreamReader myFile = System.IO.File.OpenText(curFilepathP);
				// Lines are read in order into planes 2, 1 and 0. Each is trimmed and capped at 48
				// characters.
				curFnP = myFile.ReadLine();
				curFnP = curFnP.Trim();
				for (int i2 = 0; i2 < (curFnP.Length < 48 ? curFnP.Length : 48); i2++)
				{
					currImageArrP[2, i2, 0] = System.Text.Encoding.ASCII.GetBytes(curFnP.Substring(i2, 1))[0];
				}
				curFnP = myFile.ReadLine();
				curFnP = curFnP.Trim();
				for (int i2 = 0; i2 < (curFnP.Length < 48 ? curFnP.Length : 48); i2++)
				{
					currImageArrP[1, i2, 0] = System.Text.Encoding.ASCII.GetBytes(curFnP.Substring(i2, 1))[0];
				}
				curFnP = myFile.ReadLine();
				curFnP = curFnP.Trim();
				for (int i2 = 0; i2 < (curFnP.Length < 48 ? curFnP.Length : 48); i2++)
				{
					currImageArrP[0, i2, 0] = System.Text.Encoding.ASCII.GetBytes(curFnP.Substring(i2, 1))[0];
				}

				// Reached only after all three lines are read. A file with fewer lines gives a
				// null line, Trim throws, and the catch leaves the bitmap unchanged.
				genImgUtil myGenImg = new genImgUtil();
				myGenImg.set24ImgPixels(currImageArrP, bmpIconP);
				myFile.Close();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Checks the data held in the first row and marks the last pixel:
		/// black if invalid, green if valid.
		/// </summary>
		private void processImageP(bool write)
		{
		    string currImageStrR = "";
		    string currImageStrG = "";
		    string currImageStrB = "";
		    // Characters are read from a clone, while the result pixel is written to bmpIconP
		    // itself.
		    Bitmap myBmpP = (Bitmap)bmpIconP.Clone();
		    for (int ih = 0; ih < myBmpP.Width; ih++)
		    {
		        Color myCol = myBmpP.GetPixel(ih, 0);
		        // Zero bytes are skipped, so unused pixels at the end of row 0 add nothing to the
		        // strings.
		        if (myCol.R != 0)
		        {
		            Byte[] charByteImage = new Byte[] { myCol.R };
		            // ASCII decoding turns any byte above 127 into '?'.
		            currImageStrR += System.Text.Encoding.ASCII.GetString(charByteImage);
		        }
		        if (myCol.G != 0)
		        {
		            Byte[] charByteImage = new Byte[] { myCol.G };
		            currImageStrG += System.Text.Encoding.ASCII.GetString(charByteImage);
		        }
		        if (myCol.B != 0)
		        {
		            Byte[] charByteImage = new Byte[] { myCol.B };
		            currImageStrB += System.Text.Encoding.ASCII.GetString(charByteImage);
		        }
		    }

		    // These separators are dropped from the blue-channel text before its length is
		    // checked, so a code like "AB-CD" counts as four characters.
		    List<string> strArr = new List<string>()
		    {
		        " ", "-", "\r", "\n", "\""
		    };
		    StringBuilder myStrBuild = new StringBuilder();
		    for (int ix = 0; ix < currImageStrB.Length; ix++)
		    {
		        string currImageStrBpart = currImageStrB.Substring(ix, 1);
		        if (strArr.Contains(currImageStrBpart))
		            continue;
		        myStrBuild.Append(currImageStrBpart);
		    }
		    currImageStrB = myStrBuild.ToString();


		    // A length of 16 selects the alphabet format below, 15 selects the hex format, and any
		    // other length fails.
		    if (currImageStrB.Length != 15 && currImageStrB.Length != 16)
		    { // not registered or bad registration info
		        bmpIconP.SetPixel(47, 47, Color.Black);
		        return;
		    }
		    if (currImageStrB.Length == 16)
		    {
		        
		        string[] unscrArr = new string[16];
		        for (int i16 = 0; i16 < 16; i16++)
		            unscrArr[i16] = currImageStrB.Substring(i16,1);

		        byte b1 = 2;
		        byte b2 = 19;
		        // The symbol's position in this 29-entry table is its value from 0 to 28. The
		        // lookup is case-sensitive, so a lower-case letter fails the check at 494.
		        string[] arrayArch = new string[] { "4", "5", "J", "8", "P", "H", "T", "R", "V", "D", "7", "C", "Z", "X", "Q", "B", "Y", "E", "A", "2", "1", "F", "M", "U", "9", "3", "W", "K", "N" };
		        Dictionary<string, int> arrArchInd = new Dictionary<string, int>();
		        for (int i29 = 0; i29 < 29; i29++)
		        {
		            arrArchInd.Add(arrayArch[i29], i29);
		        }
		        for (int i16 = 0; i16 < 16; i16++)
		        {
		            if (!arrArchInd.ContainsKey(unscrArr[i16]))
		            { // not registered or bad registration info
		                bmpIconP.SetPixel(47, 47, Color.Black);
		                return;
		            }
		        }
		        StringBuilder nsb = new StringBuilder();
		        // Unscrambling starts from the value of the last character, which itself stays
		        // unchanged. Each earlier character has the previous decoded value times pm added
		        // to it, wrapped into 0..28, with pm running -1, 2, -3, 4 and so on. For example,
		        // a last value of 5 and a first value of 3 give 3 - 5 = -2, which wraps to 27.
		        int pm = -1;
		        int cLast = arrArchInd[unscrArr[15]];
		        for (int i2 = 0; i2 < 15; i2++)
		        {
		            nsb.Append(arrayArch[GetInRange(arrArchInd[unscrArr[i2]] + cLast * pm, 0, 28)]);
		            cLast = GetInRange(arrArchInd[unscrArr[i2]] + cLast * pm, 0, 28);
		            pm = (pm < 0 ? 1 : -1) * (Math.Abs(pm) + 1);
		        }
		        nsb.Append(unscrArr[15]);
		        string nunscrArr = nsb.ToString();
		        string[] scrArr = new string[15];
		        for (int i2 = 0; i2 < 15; i2++)
		            scrArr[i2] = nunscrArr.Substring(i2, 1);
		        int curCk = 0;
		        // Checksums on decoded values, each taken mod 29: d3 = d0+d1+d2, d7 = d4+d5+d6,
		        // d10 = d8+d9 and d11 = d3+d7+d10.
		        curCk = arrArchInd[scrArr[0]] + arrArchInd[scrArr[1]] + arrArchInd[scrArr[2]];
		        curCk = GetInRange(curCk, 0, 28);
		        if (arrArchInd[scrArr[3]] != curCk)
		        { // not registered or bad registration info
		            bmpIconP.SetPixel(47, 47, Color.Black);
		            return;
		        }
		        curCk = arrArchInd[scrArr[4]] + arrArchInd[scrArr[5]] + arrArchInd[scrArr[6]];
		        curCk = GetInRange(curCk, 0, 28);
		        if (arrArchInd[scrArr[7]] != curCk)
		        { // not registered or bad registration info
		            bmpIconP.SetPixel(47, 47, Color.Black);
		            return;
		        }
		        curCk = arrArchInd[scrArr[8]] + arrArchInd[scrArr[9]];
		        curCk = GetInRange(curCk, 0, 28);
		        if (arrArchInd[scrArr[10]] != curCk)
		        { // not registered or bad registration info
		            bmpIconP.SetPixel(47, 47, Color.Black);
		            return;
		        }
		        curCk = arrArchInd[scrArr[3]] + arrArchInd[scrArr[7]] + arrArchInd[scrArr[10]];
		        curCk = GetInRange(curCk, 0, 28);
		        if (arrArchInd[scrArr[11]] != curCk)
		        { // not registered or bad registration info
		            bmpIconP.SetPixel(47, 47, Color.Black);
		            return;
		        }
		        // (2 + 19) * 2 = 42 wraps to 13, so decoded position 12 must be 13, position 13
		        // must be 19 and position 14 must be 2.
		        if (arrArchInd[scrArr[12]] != GetInRange((b1+b2)*2,0,28))
		        { // not registered or bad registration info
		            bmpIconP.SetPixel(47, 47, Color.Black);
		            return;
		        }
		        if (arrArchInd[scrArr[13]] != b2)
		        { // not registered or bad registration info
		            bmpIconP.SetPixel(47, 47, Color.Black);
		            return;
		        }
		        if (arrArchInd[scrArr[14]] != b1)
		        { // not registered or bad registration info
		            bmpIconP.SetPixel(47, 47, Color.Black);
		            return;
		        }
		    }
		    else
		    {
		        // Each character must be a hex digit. Digits 1..14 become the current digit plus
		        // pm times the previous digit, with pm alternating -1, +1, and each result wrapped
		        // into 0..15. For example, digits 3 then 1 give 1 - 3 = -2, which wraps to 14,
		        // written as "e".
		        string buStr = "";
		        int pm = -1;
		        for (int ix = 1; ix < 15; ix++) // 14 bytes
		        {
		            int bucha = (System.Convert.ToInt16(currImageStrB.Substring(ix, 1), 16) + pm * System.Convert.ToInt16(currImageStrB.Substring(ix - 1, 1), 16));
		            if (bucha < 0)
		                bucha = bucha + 16;
		            if (bucha > 15)
		                bucha = bucha - 16;
		            buStr += String.Format("{0:x1}", bucha);
		            pm *= -1;
		        }

		        int[] buArr = new int[] { 13, 31, 16, 61, 27, 72, 52 };
		        string buStrProc = "";

		        // Each byte is formed from a pair of decoded hex digits. The matching buArr entry
		        // is subtracted and the result wrapped into 0..255. Pairs 12-13, 8-9, 4-5 and 0-1
		        // give four characters in that order.
		        int ciBuJust = System.Convert.ToInt16(buStr.Substring(12, 1), 16) *
		                       16 + System.Convert.ToInt16(buStr.Substring(13, 1), 16);
		        ciBuJust = ciBuJust - buArr[6];
		        if (ciBuJust < 0)
		            ciBuJust = ciBuJust + 256;
		        byte ciByte = System.Convert.ToByte(ciBuJust);
		        buStrProc += System.Convert.ToChar(ciBuJust).ToString();

		        ciBuJust = System.Convert.ToInt16(buStr.Substring(8, 1), 16) *
		                       16 + System.Convert.ToInt16(buStr.Substring(9, 1), 16);
		        ciBuJust = ciBuJust - buArr[4];
		        if (ciBuJust < 0)
		            ciBuJust = ciBuJust + 256;
		        ciByte = System.Convert.ToByte(ciBuJust);
		        buStrProc += System.Convert.ToChar(ciBuJust).ToString();

		        ciBuJust = System.Convert.ToInt16(buStr.Substring(4, 1), 16) *
		                       16 + System.Convert.ToInt16(buStr.Substring(5, 1), 16);
		        ciBuJust = ciBuJust - buArr[2];
		        if (ciBuJust < 0)
		            ciBuJust = ciBuJust + 256;
		        ciByte = System.Convert.ToByte(ciBuJust);
		        buStrProc += System.Convert.ToChar(ciBuJust).ToString();

		        ciBuJust = System.Convert.ToInt16(buStr.Substring(0, 1), 16) *
		                       16 + System.Convert.ToInt16(buStr.Substring(1, 1), 16);
		        ciBuJust = ciBuJust - buArr[0];
		        if (ciBuJust < 0)
		            ciBuJust = ciBuJust + 256;
		        ciByte = System.Convert.ToByte(ciBuJust);
		        buStrProc += System.Convert.ToChar(ciBuJust).ToString();

		        // The green text is padded with spaces to at least four characters so Substring(0,
		        // 4) cannot throw, and the four decoded characters must match it exactly.
		        for (; currImageStrG.Length < 4; )
		            currImageStrG += " ";
		        if (buStrProc != currImageStrG.Substring(0, 4))
		        { // not registered or bad registration info
		            bmpIconP.SetPixel(47, 47, Color.Black);
		            return;
		        }

		        ciBuJust = System.Convert.ToInt16(buStr.Substring(10, 1), 16) *
		                       16 + System.Convert.ToInt16(buStr.Substring(11, 1), 16);
		        ciBuJust = ciBuJust - buArr[5];
		        if (ciBuJust < 0)
		            ciBuJust = ciBuJust + 256;
		        ciByte = System.Convert.ToByte(ciBuJust);
		        string expiredImageStr = "Invalid - Please select 24 bits per pixel image:";
		        // The byte from pair 10-11, minus buArr[5] and the length of expiredImageStr, must
		        // lie in 0..20. It must also be no lower than AppInfo.majorVersion.
		        int bcur = ciBuJust - expiredImageStr.Length;
		        if (bcur < 0 || bcur > 20 /* number of major versions left */)
		        {
		            // not registered or bad registration info
		            bmpIconP.SetPixel(47, 47, Color.Black);
		            return;
		        }
		        if (bcur < AppInfo.majorVersion)
		        {
		            // invalid registration code
		            bmpIconP.SetPixel(47, 47, Color.Black);
		            return;
		        }

		        ciBuJust = System.Convert.ToInt16(buStr.Substring(10, 1), 16) *
		                       16 + System.Convert.ToInt16(buStr.Substring(11, 1), 16);
		        // The same pair is decoded again with buArr[3], and pair 2-3 with buArr[1]. Each
		        // result, less the same length, must also fall in 0..20.
		        ciBuJust = ciBuJust - buArr[3];
		        if (ciBuJust < 0)
		            ciBuJust = ciBuJust + 256;
		        ciByte = System.Convert.ToByte(ciBuJust);
		        int curr2 = ciBuJust - expiredImageStr.Length;
		        if (curr2 < 0 || curr2 > 20 /* number of major versions left */)
		        {
		            // not registered or bad registration info
		            bmpIconP.SetPixel(47, 47, Color.Black);
		            return;
		        }

		        ciBuJust = System.Convert.ToInt16(buStr.Substring(2, 1), 16) *
		                       16 + System.Convert.ToInt16(buStr.Substring(3, 1), 16);
		        ciBuJust = ciBuJust - buArr[1];
		        if (ciBuJust < 0)
		            ciBuJust = ciBuJust + 256;
		        ciByte = System.Convert.ToByte(ciBuJust);
		        int curr3 = ciBuJust - expiredImageStr.Length;
		        if (curr3 < 0 || curr3 > 20 /* number of major versions left */)
		        {
		            // not registered or bad registration info
		            bmpIconP.SetPixel(47, 47, Color.Black);
		            return;
		        }
		    }

			// This dark green value is what cmdProcessRegInfo_Click tests as G == R + 100.
			bmpIconP.SetPixel(47, 47, Color.FromArgb(0,100,0));

		    if (!write)
		        return;

		    // This path is joined without trailing-backslash handling and matches the one setIconP
		    // reads. The blue line written below is the separator-stripped text.
		    string loc = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
		    string fn = lblImageP.Text.Substring(0, 1) + lblImageP.Text.Substring(2, 1);
		    FileInfo fi = new FileInfo(loc + "\\" + fn + "\\" + fn);
		    if (!Directory.Exists(loc + "\\" + fn))
		        Directory.CreateDirectory(loc + "\\" + fn);

		    // The file is deleted first and then rewritten, so the saved lines always replace the
		    // old ones.
		    if (fi.Exists)
		        fi.Delete();
		    StreamWriter sw = new StreamWriter(fi.FullName, false);
		    sw.WriteLine(currImageStrR);
		    sw.WriteLine(currImageStrG);
		    sw.WriteLine(currImageStrB);
		    sw.Close();
		}

		/// <summary>
		/// Wraps a value into min..max by adding or subtracting the span (max - min + 1) until it
		/// fits. With 0..28, 42 becomes 13 and -2 becomes 27. Large values loop once per span.
		/// </summary>
		int GetInRange(int val, int min, int max)
		{
		    int r = val;
		    for (; r < min; r += max - min + 1) ;
		    for (; r > max; r -= max - min + 1) ;
		    return r;
		}

		/// <summary>
		/// Gets first day program ran.
		/// </summary>
		/// <returns>Day number.</returns>
		long GetStartDay(int savevals)
		{
		    // Each of six locations uses a file name made of the character of u9 at position ij
		    // plus ku without its first character, so every location gets a different name.
		    string ku = "ajkcfg";
		    string u9 = "setwordup";
		    int ij = 0;
		    string hgg = string.Empty;
		    long q3 = 999999;
		    // A day count of (years since 1900) × 365 plus the day of the year, with no leap-day
		    // correction.
		    long loy = System.Convert.ToInt64((DateTime.Now.Year - 1900) * 365 + DateTime.Now.DayOfYear);
		    string z00 = "Please Enter Jumbled Letters Here", z11 = "No letters entered.  Please enter jumbled letters here...";

		    q3 = loy;
		    // A mode of 99 seeds the minimum with 99 instead of today.
		    if (savevals == 99)
		        q3 = 99;
		    // appdata location
		    hgg = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.ProductName), u9.Substring(ij, 1) + ku.Substring(1, ku.Length - 1));
		    if (File.Exists(hgg))
		    {
		        try
		        {
		            System.IO.StreamReader file = System.IO.File.OpenText(hgg);
		            long loy2 = System.Convert.ToInt64(file.ReadLine());
		            // A stored value later than today forces 12. Otherwise the smaller of the
		            // stored value and the current minimum is kept. Later files can still lower
		            // the result below 12.
		            q3 = loy2 > loy ? 12 : loy2 < q3 ? loy2 : q3;
		            file.Close();
		            if (savevals == -99)
		                File.Delete(hgg);
		            // Mode -98 becomes -99 only after this first file reads without error. That is
		            // why the first file is not deleted, while the following ones are.
		            if (savevals == -98)
		                savevals = -99;
		        }
		        catch
		        {
		        }
		    }
		    ij++; z00 += "\r\n" + z11;

		    // internet cookies location
		    hgg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Cookies), u9.Substring(ij, 1) + ku.Substring(1, ku.Length - 1));
		    if (File.Exists(hgg))
		    {
		        try
		        {
		            System.IO.StreamReader file = System.IO.File.OpenText(hgg);
		            long loy2 = System.Convert.ToInt64(file.ReadLine());
		            q3 = loy2 > loy ? 12 : loy2 < q3 ? loy2 : q3;
		            file.Close();
		            if (savevals == -99)
		                File.Delete(hgg);
		        }
		        catch
		        {
		        }
		    }
		    ij++;

		    // templates location
		    hgg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Templates), u9.Substring(ij, 1) + ku.Substring(1, ku.Length - 1));
		    if (File.Exists(hgg))
		    {
		        try
		        {
		            System.IO.StreamReader file = System.IO.File.OpenText(hgg);
		            long loy2 = System.Convert.ToInt64(file.ReadLine());
		            q3 = loy2 > loy ? 12 : loy2 < q3 ? loy2 : q3;
		            file.Close();
		            if (savevals == -99)
		                File.Delete(hgg);
		        }
		        catch
		        {
		        }
		    }
		    ij++;

		    // mymusic location
		    hgg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic), u9.Substring(ij, 1) + ku.Substring(1, ku.Length - 1));
		    if (File.Exists(hgg))
		    {
		        try
		        {
		            System.IO.StreamReader file = System.IO.File.OpenText(hgg);
		            long loy2 = System.Convert.ToInt64(file.ReadLine());
		            q3 = loy2 > loy ? 12 : loy2 < q3 ? loy2 : q3;
		            file.Close();
		            if (savevals == -99)
		                File.Delete(hgg);
		        }
		        catch
		        {
		        }
		    }
		    ij++;

		    // internet cache location
		    hgg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), u9.Substring(ij, 1) + ku.Substring(1, ku.Length - 1));
		    if (File.Exists(hgg))
		    {
		        try
		        {
		            System.IO.StreamReader file = System.IO.File.OpenText(hgg);
		            long loy2 = System.Convert.ToInt64(file.ReadLine());
		            q3 = loy2 > loy ? 12 : loy2 < q3 ? loy2 : q3;
		            file.Close();
		            if (savevals == -99)
		                File.Delete(hgg);
		        }
		        catch
		        {
		        }
		    }
		    ij++;

		    // mypictures location
		    hgg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), u9.Substring(ij, 1) + ku.Substring(1, ku.Length - 1));
		    if (File.Exists(hgg))
		    {
		        try
		        {
		            System.IO.StreamReader file = System.IO.File.OpenText(hgg);
		            long loy2 = System.Convert.ToInt64(file.ReadLine());
		            q3 = loy2 > loy ? 12 : loy2 < q3 ? loy2 : q3;
		            file.Close();
		            if (savevals == -99)
		                File.Delete(hgg);
		        }
		        catch
		        {
		        }
		    }
		    ij++;

		    // Negative modes only read or delete and never write the files.
		    if (savevals < 0)
		        return 12345 + (loy - q3);

		    // always sets in app data location

		    hgg = string.Empty;
		    ij = 0;
		    // appdata location
		    hgg = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.ProductName), u9.Substring(ij, 1) + ku.Substring(1, ku.Length - 1));
		    try
		    {
		        if (File.Exists(hgg))
		            File.Delete(hgg);
		        if (!Directory.Exists(Path.GetDirectoryName(hgg)))
		            Directory.CreateDirectory(Path.GetDirectoryName(hgg));
		        StreamWriter fileWrite = File.CreateText(hgg);
		        fileWrite.Write(q3.ToString());
		        fileWrite.Close();
		        var fi = new FileInfo(hgg);
		        // Both times are set 300.4 days back and the file is marked Hidden. Only the
		        // Hidden attribute remains set, replacing any others.
		        fi.LastAccessTime = DateTime.Now.AddDays(-300.4);
		        fi.LastWriteTime = DateTime.Now.AddDays(-300.4);
		        fi.Attributes = FileAttributes.Hidden;
		    }
		    catch
		    {
		    }
		    ij++;

		    // internet cookies location
		    hgg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Cookies), u9.Substring(ij, 1) + ku.Substring(1, ku.Length - 1));
		    // The other five locations are rewritten only if a file is already there.
		    if (File.Exists(hgg))
		    {
		        try
		        {
		            if (File.Exists(hgg))
		                File.Delete(hgg);
		            if (!Directory.Exists(Path.GetDirectoryName(hgg)))
		                Directory.CreateDirectory(Path.GetDirectoryName(hgg));
		            StreamWriter fileWrite = File.CreateText(hgg);
		            fileWrite.Write(q3.ToString());
		            fileWrite.Close();
		            var fi = new FileInfo(hgg);
		            fi.LastAccessTime = DateTime.Now.AddDays(-300.4);
		            fi.LastWriteTime = DateTime.Now.AddDays(-300.4);
		            fi.Attributes = FileAttributes.Hidden;
		        }
		        catch
		        {
		        }
		    }
		    ij++;

		    // templates location
		    hgg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Templates), u9.Substring(ij, 1) + ku.Substring(1, ku.Length - 1));
		    if (File.Exists(hgg))
		    {
		        try
		        {
		            if (File.Exists(hgg))
		                File.Delete(hgg);
		            if (!Directory.Exists(Path.GetDirectoryName(hgg)))
		                Directory.CreateDirectory(Path.GetDirectoryName(hgg));
		            StreamWriter fileWrite = File.CreateText(hgg);
		            fileWrite.Write(q3.ToString());
		            fileWrite.Close();
		            var fi = new FileInfo(hgg);
		            fi.LastAccessTime = DateTime.Now.AddDays(-300.4);
		            fi.LastWriteTime = DateTime.Now.AddDays(-300.4);
		            fi.Attributes = FileAttributes.Hidden;
		        }
		        catch
		        {
		        }
		    }
		    ij++;

		    // mymusic location
		    hgg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic), u9.Substring(ij, 1) + ku.Substring(1, ku.Length - 1));
		    if (File.Exists(hgg))
		    {
		        try
		        {
		            if (File.Exists(hgg))
		                File.Delete(hgg);
		            if (!Directory.Exists(Path.GetDirectoryName(hgg)))
		                Directory.CreateDirectory(Path.GetDirectoryName(hgg));
		            StreamWriter fileWrite = File.CreateText(hgg);
		            fileWrite.Write(q3.ToString());
		            fileWrite.Close();
		            var fi = new FileInfo(hgg);
		            fi.LastAccessTime = DateTime.Now.AddDays(-300.4);
		            fi.LastWriteTime = DateTime.Now.AddDays(-300.4);
		            fi.Attributes = FileAttributes.Hidden;
		        }
		        catch
		        {
		        }
		    }
		    ij++;

		    // internet cache location
		    hgg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), u9.Substring(ij, 1) + ku.Substring(1, ku.Length - 1));
		    if (File.Exists(hgg))
		    {
		        try
		        {
		            if (File.Exists(hgg))
		                File.Delete(hgg);
		            if (!Directory.Exists(Path.GetDirectoryName(hgg)))
		                Directory.CreateDirectory(Path.GetDirectoryName(hgg));
		            StreamWriter fileWrite = File.CreateText(hgg);
		            fileWrite.Write(q3.ToString());
		            fileWrite.Close();
		            var fi = new FileInfo(hgg);
		            fi.LastAccessTime = DateTime.Now.AddDays(-300.4);
		            fi.LastWriteTime = DateTime.Now.AddDays(-300.4);
		            fi.Attributes = FileAttributes.Hidden;
		        }
		        catch
		        {
		        }
		    }
		    ij++;

		    // mypictures location
		    hgg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), u9.Substring(ij, 1) + ku.Substring(1, ku.Length - 1));
		    if (File.Exists(hgg))
		    {
		        try
		        {
		            if (File.Exists(hgg))
		                File.Delete(hgg);
		            if (!Directory.Exists(Path.GetDirectoryName(hgg)))
		                Directory.CreateDirectory(Path.GetDirectoryName(hgg));
		            StreamWriter fileWrite = File.CreateText(hgg);
		            fileWrite.Write(q3.ToString());
		            fileWrite.Close();
		            var fi = new FileInfo(hgg);
		            fi.LastAccessTime = DateTime.Now.AddDays(-300.4);
		            fi.LastWriteTime = DateTime.Now.AddDays(-300.4);
		            fi.Attributes = FileAttributes.Hidden;
		        }
		        catch
		        {
		        }
		    }
		    ij++;

		    // Returns 12345 plus the days between today and the minimum found. For example, a
		    // stored 36500 with today at 36510 gives 12355.
		    return 12345 + (loy - q3);
		}

		/// <summary>
		/// Text of 45 characters or fewer is returned as is; anything longer is cut to its first 45
		/// characters.
		/// </summary>
		private string GetLower45(string orig)
		{
		    if (orig.Length < 46)
		        return orig;
		    return orig.Substring(0, 45);
		}
	}
}
