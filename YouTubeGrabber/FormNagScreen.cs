/*
 * A trial-and-activation dialog built from four panels, with setPanel always bringing one of them
 * to the front. Load asks SoftwareProtection.Registration how many of the Trial_Days are left and
 * fills the unregistered panel with a countdown or an expired message. Buy Now and Click Here both
 * lead to the entry panel. Activating shows the waiting panel and starts the timer; on its first
 * tick the text box value is validated, then either saved and shown on the registered panel or
 * sent back to the entry panel with an error. DistCannel picks the prompt wording and which
 * purchase link opens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace YouTubeGrabber
{
    /// <summary>
    /// Four stacked panels act as pages of one dialog, with setPanel keeping exactly one visible.
    /// </summary>
    public class FormNagScreen : System.Windows.Forms.Form
    {
        #region Enum's

        /// <summary>
        /// Selects the wording in FormNagScreen_Load and where the purchase link goes; only RegNow
        /// reads its link from the registry.
        /// </summary>
        private enum DistributionChannel { RegNow, Standard }


        #endregion


        /// <summary>
        /// Passed to getDaysRemaining on load; the designer's "7" in labelDaysRemaining is replaced
        /// there.
        /// </summary>
        private const int Trial_Days = 7;

        /// <summary>
        /// Owns the timer, which is created with this container, so Dispose releases it.
        /// </summary>
        private IContainer components;

        private Panel panelUnRegistered;
        private Button buttonUseFreeTrial;

        /// <summary>
        /// Its Text is the only thing Load tests against "0" and "1" to pick the expired or
        /// singular layout.
        /// </summary>
        private Label labelDaysRemaining;

        /// <summary>
        /// Interval is 2000 ms; only buttonActiveSoftware_Click enables it and its tick handler
        /// disables it.
        /// </summary>
        private Timer timerActivateSoftware;
        /// <summary>
        /// Unlike the other three panels, this one is not hidden in InitializeComponent, so it
        /// stays visible until Load calls setPanel.
        /// </summary>
        private Panel panelEnterEmail;
        private Label labelErrorMessage;
        private Button buttonActiveSoftware;
        /// <summary>
        /// Holds an email or a registration code depending on DistCannel; the text is validated and
        /// stored exactly as typed.
        /// </summary>
        private TextBox textBoxEmail;
        private Button buttonActivateBegin;
        private Label labelDays;
        private Panel panelActivatingSoftware;
        private Label labelActivatingSoftware;
        private Panel panelRegistered;
        private Button buttonOK;
        private Label labelRegisteredTo;
        private Label labelCountdown;
        private Label labelCountdownWarning;
        private Label label1;
        private Label label2;
        private Label labelEmail;
        private Label labelOrderInstructions;
        private LinkLabel linkLabelPurchaseURL;
        private Label label3;
        private Label label4;
        private LinkLabel linkLabelAlreadyPurchased;

        /// <summary>
        /// Nothing in this class reassigns this, so the RegNow branches run only if the initial
        /// value is changed.
        /// </summary>
        private DistributionChannel DistCannel = DistributionChannel.Standard;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        
        public FormNagScreen()
        {
            InitializeComponent();
        }


        /// <summary>
        /// buttonOK_Click calls Dispose directly, so this runs with disposing true and releases the
        /// timer.
        /// </summary>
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
        /// <summary>
        /// The panels are laid out at scattered positions, such as panelEnterEmail at 584,336,
        /// outside the 520x294 client area; setPanel moves them into view at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormNagScreen));
            this.panelUnRegistered = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.linkLabelAlreadyPurchased = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelCountdownWarning = new System.Windows.Forms.Label();
            this.labelCountdown = new System.Windows.Forms.Label();
            this.buttonActivateBegin = new System.Windows.Forms.Button();
            this.buttonUseFreeTrial = new System.Windows.Forms.Button();
            this.labelDays = new System.Windows.Forms.Label();
            this.labelDaysRemaining = new System.Windows.Forms.Label();
            this.timerActivateSoftware = new System.Windows.Forms.Timer(this.components);
            this.panelEnterEmail = new System.Windows.Forms.Panel();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.linkLabelPurchaseURL = new System.Windows.Forms.LinkLabel();
            this.labelOrderInstructions = new System.Windows.Forms.Label();
            this.labelErrorMessage = new System.Windows.Forms.Label();
            this.buttonActiveSoftware = new System.Windows.Forms.Button();
            this.labelEmail = new System.Windows.Forms.Label();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.panelActivatingSoftware = new System.Windows.Forms.Panel();
            this.labelActivatingSoftware = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panelRegistered = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelRegisteredTo = new System.Windows.Forms.Label();
            this.panelUnRegistered.SuspendLayout();
            this.panelEnterEmail.SuspendLayout();
            this.panelActivatingSoftware.SuspendLayout();
            this.panelRegistered.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelUnRegistered
            // 
            this.panelUnRegistered.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelUnRegistered.BackgroundImage")));
            this.panelUnRegistered.Controls.Add(this.pictureBox1);
            this.panelUnRegistered.Controls.Add(this.linkLabelAlreadyPurchased);
            this.panelUnRegistered.Controls.Add(this.label4);
            this.panelUnRegistered.Controls.Add(this.label3);
            this.panelUnRegistered.Controls.Add(this.labelCountdownWarning);
            this.panelUnRegistered.Controls.Add(this.labelCountdown);
            this.panelUnRegistered.Controls.Add(this.buttonActivateBegin);
            this.panelUnRegistered.Controls.Add(this.buttonUseFreeTrial);
            this.panelUnRegistered.Controls.Add(this.labelDays);
            this.panelUnRegistered.Controls.Add(this.labelDaysRemaining);
            this.panelUnRegistered.Location = new System.Drawing.Point(0, 0);
            this.panelUnRegistered.Name = "panelUnRegistered";
            this.panelUnRegistered.Size = new System.Drawing.Size(520, 296);
            this.panelUnRegistered.TabIndex = 9;
            this.panelUnRegistered.Visible = false;
            this.panelUnRegistered.Paint += new System.Windows.Forms.PaintEventHandler(this.panelUnRegistered_Paint);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(208, 200);
            this.pictureBox1.TabIndex = 25;
            this.pictureBox1.TabStop = false;
            // 
            // linkLabelAlreadyPurchased
            // 
            this.linkLabelAlreadyPurchased.BackColor = System.Drawing.Color.White;
            this.linkLabelAlreadyPurchased.Location = new System.Drawing.Point(352, 184);
            this.linkLabelAlreadyPurchased.Name = "linkLabelAlreadyPurchased";
            this.linkLabelAlreadyPurchased.Size = new System.Drawing.Size(96, 16);
            this.linkLabelAlreadyPurchased.TabIndex = 24;
            this.linkLabelAlreadyPurchased.TabStop = true;
            this.linkLabelAlreadyPurchased.Text = "Click Here";
            this.linkLabelAlreadyPurchased.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAlreadyPurchased_LinkClicked);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(240, 184);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(128, 16);
            this.label4.TabIndex = 23;
            this.label4.Text = "Already Purchased?";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(272, 160);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(184, 16);
            this.label3.TabIndex = 22;
            this.label3.Text = "100% Money Back Guarantee";
            // 
            // labelCountdownWarning
            // 
            this.labelCountdownWarning.BackColor = System.Drawing.Color.White;
            this.labelCountdownWarning.Location = new System.Drawing.Point(232, 96);
            this.labelCountdownWarning.Name = "labelCountdownWarning";
            this.labelCountdownWarning.Size = new System.Drawing.Size(272, 56);
            this.labelCountdownWarning.TabIndex = 21;
            this.labelCountdownWarning.Text = "Once your trial expires you will no longer be able to use the Easy Email Reply so" +
                "ftware";
            // 
            // labelCountdown
            // 
            this.labelCountdown.BackColor = System.Drawing.Color.White;
            this.labelCountdown.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCountdown.Location = new System.Drawing.Point(216, 32);
            this.labelCountdown.Name = "labelCountdown";
            this.labelCountdown.Size = new System.Drawing.Size(296, 32);
            this.labelCountdown.TabIndex = 20;
            this.labelCountdown.Text = "Your Free Trial Expires in ";
            // 
            // buttonActivateBegin
            // 
            this.buttonActivateBegin.Location = new System.Drawing.Point(392, 208);
            this.buttonActivateBegin.Name = "buttonActivateBegin";
            this.buttonActivateBegin.Size = new System.Drawing.Size(112, 24);
            this.buttonActivateBegin.TabIndex = 18;
            this.buttonActivateBegin.Text = "Buy Now";
            this.buttonActivateBegin.Click += new System.EventHandler(this.buttonActivateBegin_Click);
            // 
            // buttonUseFreeTrial
            // 
            this.buttonUseFreeTrial.Location = new System.Drawing.Point(216, 208);
            this.buttonUseFreeTrial.Name = "buttonUseFreeTrial";
            this.buttonUseFreeTrial.Size = new System.Drawing.Size(152, 24);
            this.buttonUseFreeTrial.TabIndex = 17;
            this.buttonUseFreeTrial.Text = "Keep Using Free Trial";
            this.buttonUseFreeTrial.Click += new System.EventHandler(this.buttonUseFreeTrial_Click);
            // 
            // labelDays
            // 
            this.labelDays.BackColor = System.Drawing.Color.White;
            this.labelDays.Font = new System.Drawing.Font("Arial Black", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDays.ForeColor = System.Drawing.Color.Red;
            this.labelDays.Location = new System.Drawing.Point(336, 64);
            this.labelDays.Name = "labelDays";
            this.labelDays.Size = new System.Drawing.Size(72, 24);
            this.labelDays.TabIndex = 19;
            this.labelDays.Text = "Days!";
            // 
            // labelDaysRemaining
            // 
            this.labelDaysRemaining.BackColor = System.Drawing.Color.White;
            this.labelDaysRemaining.Font = new System.Drawing.Font("Arial Black", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDaysRemaining.ForeColor = System.Drawing.Color.Red;
            this.labelDaysRemaining.Location = new System.Drawing.Point(320, 64);
            this.labelDaysRemaining.Name = "labelDaysRemaining";
            this.labelDaysRemaining.Size = new System.Drawing.Size(16, 24);
            this.labelDaysRemaining.TabIndex = 9;
            this.labelDaysRemaining.Text = "7";
            // 
            // timerActivateSoftware
            // 
            this.timerActivateSoftware.Interval = 2000;
            this.timerActivateSoftware.Tick += new System.EventHandler(this.timerActivateSoftware_Tick);
            // 
            // panelEnterEmail
            // 
            this.panelEnterEmail.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelEnterEmail.BackgroundImage")));
            this.panelEnterEmail.Controls.Add(this.pictureBox4);
            this.panelEnterEmail.Controls.Add(this.linkLabelPurchaseURL);
            this.panelEnterEmail.Controls.Add(this.labelOrderInstructions);
            this.panelEnterEmail.Controls.Add(this.labelErrorMessage);
            this.panelEnterEmail.Controls.Add(this.buttonActiveSoftware);
            this.panelEnterEmail.Controls.Add(this.labelEmail);
            this.panelEnterEmail.Controls.Add(this.textBoxEmail);
            this.panelEnterEmail.Location = new System.Drawing.Point(584, 336);
            this.panelEnterEmail.Name = "panelEnterEmail";
            this.panelEnterEmail.Size = new System.Drawing.Size(520, 296);
            this.panelEnterEmail.TabIndex = 15;
            this.panelEnterEmail.Paint += new System.Windows.Forms.PaintEventHandler(this.panelEnterEmail_Paint);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(8, 8);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(208, 200);
            this.pictureBox4.TabIndex = 27;
            this.pictureBox4.TabStop = false;
            // 
            // linkLabelPurchaseURL
            // 
            this.linkLabelPurchaseURL.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelPurchaseURL.Location = new System.Drawing.Point(232, 48);
            this.linkLabelPurchaseURL.Name = "linkLabelPurchaseURL";
            this.linkLabelPurchaseURL.Size = new System.Drawing.Size(192, 16);
            this.linkLabelPurchaseURL.TabIndex = 26;
            this.linkLabelPurchaseURL.TabStop = true;
            this.linkLabelPurchaseURL.Text = "Buy Now using a Secure Server";
            this.linkLabelPurchaseURL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelPurchaseURL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelPurchaseURL_LinkClicked_1);
            // 
            // labelOrderInstructions
            // 
            this.labelOrderInstructions.BackColor = System.Drawing.Color.Transparent;
            this.labelOrderInstructions.Location = new System.Drawing.Point(232, 80);
            this.labelOrderInstructions.Name = "labelOrderInstructions";
            this.labelOrderInstructions.Size = new System.Drawing.Size(280, 48);
            this.labelOrderInstructions.TabIndex = 23;
            this.labelOrderInstructions.Text = "After you purchase, enter your email in the space below.  This will activate your" +
                " software.";
            // 
            // labelErrorMessage
            // 
            this.labelErrorMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelErrorMessage.ForeColor = System.Drawing.Color.Red;
            this.labelErrorMessage.Location = new System.Drawing.Point(232, 136);
            this.labelErrorMessage.Name = "labelErrorMessage";
            this.labelErrorMessage.Size = new System.Drawing.Size(272, 48);
            this.labelErrorMessage.TabIndex = 22;
            this.labelErrorMessage.Text = "This Email Address does not match the one you used when you purchased the softwar" +
                "e.  Are you connected to the Intenet?";
            this.labelErrorMessage.Visible = false;
            // 
            // buttonActiveSoftware
            // 
            this.buttonActiveSoftware.Location = new System.Drawing.Point(312, 216);
            this.buttonActiveSoftware.Name = "buttonActiveSoftware";
            this.buttonActiveSoftware.Size = new System.Drawing.Size(200, 24);
            this.buttonActiveSoftware.TabIndex = 21;
            this.buttonActiveSoftware.Text = "Active My Software Now";
            this.buttonActiveSoftware.Click += new System.EventHandler(this.buttonActiveSoftware_Click);
            // 
            // labelEmail
            // 
            this.labelEmail.BackColor = System.Drawing.Color.Transparent;
            this.labelEmail.Location = new System.Drawing.Point(144, 192);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(136, 16);
            this.labelEmail.TabIndex = 20;
            this.labelEmail.Text = "Email:";
            this.labelEmail.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelEmail.Click += new System.EventHandler(this.label4_Click);
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Location = new System.Drawing.Point(280, 192);
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(232, 20);
            this.textBoxEmail.TabIndex = 19;
            this.textBoxEmail.Text = "";
            // 
            // panelActivatingSoftware
            // 
            this.panelActivatingSoftware.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelActivatingSoftware.BackgroundImage")));
            this.panelActivatingSoftware.Controls.Add(this.labelActivatingSoftware);
            this.panelActivatingSoftware.Controls.Add(this.pictureBox2);
            this.panelActivatingSoftware.Location = new System.Drawing.Point(544, 16);
            this.panelActivatingSoftware.Name = "panelActivatingSoftware";
            this.panelActivatingSoftware.Size = new System.Drawing.Size(520, 296);
            this.panelActivatingSoftware.TabIndex = 16;
            this.panelActivatingSoftware.Visible = false;
            // 
            // labelActivatingSoftware
            // 
            this.labelActivatingSoftware.BackColor = System.Drawing.Color.Transparent;
            this.labelActivatingSoftware.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelActivatingSoftware.Location = new System.Drawing.Point(200, 144);
            this.labelActivatingSoftware.Name = "labelActivatingSoftware";
            this.labelActivatingSoftware.Size = new System.Drawing.Size(312, 32);
            this.labelActivatingSoftware.TabIndex = 0;
            this.labelActivatingSoftware.Text = "Activating Your Software... Please Wait";
            this.labelActivatingSoftware.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(8, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(208, 200);
            this.pictureBox2.TabIndex = 26;
            this.pictureBox2.TabStop = false;
            // 
            // panelRegistered
            // 
            this.panelRegistered.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelRegistered.BackgroundImage")));
            this.panelRegistered.Controls.Add(this.pictureBox3);
            this.panelRegistered.Controls.Add(this.label2);
            this.panelRegistered.Controls.Add(this.label1);
            this.panelRegistered.Controls.Add(this.buttonOK);
            this.panelRegistered.Controls.Add(this.labelRegisteredTo);
            this.panelRegistered.Location = new System.Drawing.Point(24, 336);
            this.panelRegistered.Name = "panelRegistered";
            this.panelRegistered.Size = new System.Drawing.Size(536, 296);
            this.panelRegistered.TabIndex = 17;
            this.panelRegistered.Visible = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(8, 8);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(208, 200);
            this.pictureBox3.TabIndex = 26;
            this.pictureBox3.TabStop = false;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(240, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(248, 32);
            this.label2.TabIndex = 5;
            this.label2.Text = "Activation Successful";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(240, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(256, 64);
            this.label1.TabIndex = 4;
            this.label1.Text = "Thank you for supporting Easy Email Reply.  We will continue to work to make it e" +
                "ven better.";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(320, 208);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(112, 24);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "Ok";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelRegisteredTo
            // 
            this.labelRegisteredTo.BackColor = System.Drawing.Color.White;
            this.labelRegisteredTo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRegisteredTo.Location = new System.Drawing.Point(232, 168);
            this.labelRegisteredTo.Name = "labelRegisteredTo";
            this.labelRegisteredTo.Size = new System.Drawing.Size(280, 16);
            this.labelRegisteredTo.TabIndex = 2;
            this.labelRegisteredTo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormNagScreen
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(520, 294);
            this.Controls.Add(this.panelRegistered);
            this.Controls.Add(this.panelActivatingSoftware);
            this.Controls.Add(this.panelEnterEmail);
            this.Controls.Add(this.panelUnRegistered);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNagScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Trial Version";
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormNagScreen_Closing);
            this.Load += new System.EventHandler(this.FormNagScreen_Load);
            this.panelUnRegistered.ResumeLayout(false);
            this.panelEnterEmail.ResumeLayout(false);
            this.panelActivatingSoftware.ResumeLayout(false);
            this.panelRegistered.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Moves every panel onto panelUnRegistered's spot, because the designer places them
        /// elsewhere on the form. panelEnterEmail copies panelRegistered, so panelRegistered has to
        /// be moved first. Then all four are hidden and only oPanel is shown.
        /// </summary>
        private void setPanel(Panel oPanel)
        {
            // For example, panelRegistered goes from 536 wide at (24,336) to 520 wide at (0,0).
            panelRegistered.Top = panelUnRegistered.Top;
            panelRegistered.Left = panelUnRegistered.Left;
            panelRegistered.Width = panelUnRegistered.Width;
            panelRegistered.Height = panelUnRegistered.Height;
            panelActivatingSoftware.Top = panelUnRegistered.Top;
            panelActivatingSoftware.Left = panelUnRegistered.Left;
            panelActivatingSoftware.Width = panelUnRegistered.Width;
            panelActivatingSoftware.Height = panelActivatingSoftware.Height;
            panelEnterEmail.Top = panelRegistered.Top;
            panelEnterEmail.Left = panelRegistered.Left;
            panelEnterEmail.Height = panelRegistered.Height;
            panelEnterEmail.Width = panelRegistered.Width;

            // Hiding all four before showing oPanel is what keeps the pages from overlapping when
            // one replaces another.
            panelRegistered.Visible = false;
            panelUnRegistered.Visible = false;
            panelActivatingSoftware.Visible = false;
            panelEnterEmail.Visible = false;

            oPanel.Visible = true;
        }
        
        private void FormNagScreen_Load(object sender, EventArgs e)
        {
            SoftwareProtection.Registration regInformation = new SoftwareProtection.Registration();

            // Set Days Until Expiration
            labelDaysRemaining.Text = Convert.ToString(regInformation.getDaysRemaining(Trial_Days));            

            // Expiry is decided by the label text. Only an exact "0" switches to the expired
            // layout and hides the trial button; any other value keeps the countdown.
            if (labelDaysRemaining.Text == "0")
            {
                buttonUseFreeTrial.Visible = false;
                labelCountdown.Text = "Your Free Trial has Expired";
                labelCountdownWarning.Text = "Hopefully you've saved time replying to lots of emails.  We've put a lot of work into Easy Email Reply.  Buy the software and we'll continue to give you free updates.";
                labelDays.Visible = false;
                labelDaysRemaining.Visible = false;
            }
            // Singular wording for exactly one remaining day.
            if (labelDaysRemaining.Text == "1")
                labelDays.Text = "Day!";

            // Called after the label text is set, which also hides panelEnterEmail, left visible
            // by the designer.
            setPanel(panelUnRegistered);

            // The RegNow wording asks for a registration code. The same text box value is
            // validated either way.
            if (DistCannel == DistributionChannel.RegNow)
            {
                labelEmail.Text = "Registration Code:";
                labelErrorMessage.Text = "This Registration Code does not match the one you used when you purchased the software.  Are you connected to the Intenet?";
                labelOrderInstructions.Text = "Enter the Registration Code that you recieve when you purchase.  This will activate your software.";
            }
        }

        /// <summary>
        /// If the form is shown with ShowDialog, setting DialogResult closes it and returns OK to
        /// the caller.
        /// </summary>
        private void buttonUseFreeTrial_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void buttonActiveSoftware_Click(object sender, EventArgs e)
        {
            // The check waits for the timer's first tick, so the activating panel is on screen for
            // about two seconds before validation runs.
            timerActivateSoftware.Enabled = true;
            setPanel(panelActivatingSoftware);
        }
        
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // DialogResult is assigned before Dispose, so OK is recorded before the form's
            // resources are released.
            DialogResult = DialogResult.OK;
            this.Dispose();
        }

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so this handler can change panels and
        /// labels directly.
        /// </summary>
        private void timerActivateSoftware_Tick(object sender, EventArgs e)
        {            
            // Disabled first so each click runs one validation; another 2000 ms tick cannot repeat
            // it.
            timerActivateSoftware.Enabled = false;
            SoftwareProtection.Registration regInformation = new SoftwareProtection.Registration();

            // The text box value is validated as typed and, on success, both stored and shown as
            // the registered name.
            if (regInformation.isRegistrationCodeValid(textBoxEmail.Text, "YTD",true))
            {
                // The value is stored only after it validates; a failed attempt writes nothing.
                regInformation.setRegistrationCode(textBoxEmail.Text);
                labelRegisteredTo.Text = textBoxEmail.Text;
                // labelRegisteredTo starts empty in the designer and gets text only here.
                setPanel(panelRegistered);                
                
            }
            else
            {
                // On failure the email panel comes back with the error visible. Nothing in this
                // class hides the error again, so it stays on later attempts.
                setPanel(panelEnterEmail);
                labelErrorMessage.Visible = true;
                // Focus returns to the text box so the user can correct the entry and click
                // activate again.
                textBoxEmail.Focus();
            }

        }

        private void linkLabelPurchaseURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        private void panelUnRegistered_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Only switches pages; the actual purchase link is on the entry panel this shows.
        /// </summary>
        private void buttonActivateBegin_Click(object sender, EventArgs e)
        {
            setPanel(panelEnterEmail);            
        }

        private void panelRegistered_Paint(object sender, PaintEventArgs e)
        {

        }

        private void panelEnterEmail_Paint(object sender, PaintEventArgs e)
        {

        }

        private void FormNagScreen_Closing(object sender, CancelEventArgs e)
        {

        }

        private void pictureBoxExpired_Click(object sender, EventArgs e)
        {

        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Nothing in this class sets TopMost back to true, so the dialog stays non-topmost for the
        /// rest of its life.
        /// </summary>
        private void linkLabelPurchaseURL_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Drops TopMost so the browser window can appear above this dialog.
            TopMost = false;

            if (DistCannel == DistributionChannel.RegNow)
                OpenInBrowser(GetRegNowURL());
            else
                OpenInBrowser("http://www.vendor-shop.example/order.php");

        }

        // Mono 6.8 on Linux gives up on a URL in Process.Start without trying xdg-open, so the
        // desktop's opener is called by name when the shell can't open it.
        private static void OpenInBrowser(string url)
        {
            // Process.Start with a URL hands it to the shell's default handler.
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (Win32Exception)
            {
                // Only Win32Exception triggers this fallback; any other exception from the first
                // Process.Start propagates to the link click.
                System.Diagnostics.Process.Start("xdg-open", url);
            }
        }

        // Retrieve RegNow URL.  As a default return RegNow's page
        private string GetRegNowURL()
        {
            // Returned unchanged whenever the registry lookup below fails.
            string strURN = "http://www.regnow.com/softsell/nph-softsell.cgi?item=YOUR_ITEM_ID";
            // OpenSubKey returns null when the key is absent rather than throwing, so the failure
            // surfaces in the try below.
            RegistryKey k = Registry.CurrentUser.OpenSubKey("Software\\Digital River\\SoftwarePassport\\Sample Vendor\\YouTube Driver - YouTube Video Downloader\\0", true);
            // If the key is missing, k is null and GetValue throws inside the try. A missing key
            // or value leaves the default URL in place.
            try
            {
                // A missing BuyURL value makes GetValue return null, and the ToString call then
                // throws into the empty catch.
                strURN = k.GetValue("BuyURL").ToString();                
            }
            catch 
            {              
            }

            return strURN;
        }
        /// <summary>
        /// Leads to the same entry panel as Buy Now, for users who have already paid.
        /// </summary>
        private void linkLabelAlreadyPurchased_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            setPanel(panelEnterEmail);  
        }
    }
}
