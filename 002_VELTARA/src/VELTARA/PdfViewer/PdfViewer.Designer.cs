namespace VELTARA.PdfViewer
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Paging;

    public partial class PdfViewer : UserControl
    {
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PdfViewer));
            toolbarPanel = new Panel();
            commentButton = new Button();
            verifyButton = new Button();
            zoomLabel = new Label();
            noFileLabel = new Label();
            statusLabel = new Label();
            pageLabel = new Label();
            pageCountLabel = new Label();
            pageNumberBox = new TextBox();
            signButton = new Button();
            rotateButton = new Button();
            zoomWidthButton = new Button();
            zoomHeightButton = new Button();
            zoomInButton = new Button();
            zoomOutButton = new Button();
            previousButton = new Button();
            lastPageButton = new Button();
            nextButton = new Button();
            sidebarPanel = new Panel();
            splitContainer = new SplitContainer();
            pageHostPanel = new Panel();
            titleLabel = new Label();
            scrollPanel = new Panel();
            infoLabel = new Label();
            closeButton = new Button();
            signatureTree = new TreeView();
            thumbnailImages = new ImageList(components);
            toolbarPanel.SuspendLayout();
            sidebarPanel.SuspendLayout();
            ((ISupportInitialize)splitContainer).BeginInit();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.SuspendLayout();
            pageHostPanel.SuspendLayout();
            scrollPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolbarPanel
            // 
            toolbarPanel.BorderStyle = (BorderStyle)EmbeddedNumbers.ReadInt32(5291);
            toolbarPanel.Controls.Add(commentButton);
            toolbarPanel.Controls.Add(verifyButton);
            toolbarPanel.Controls.Add(zoomLabel);
            toolbarPanel.Controls.Add(noFileLabel);
            toolbarPanel.Controls.Add(statusLabel);
            toolbarPanel.Controls.Add(pageLabel);
            toolbarPanel.Controls.Add(pageCountLabel);
            toolbarPanel.Controls.Add(pageNumberBox);
            toolbarPanel.Controls.Add(signButton);
            toolbarPanel.Controls.Add(rotateButton);
            toolbarPanel.Controls.Add(zoomWidthButton);
            toolbarPanel.Controls.Add(zoomHeightButton);
            toolbarPanel.Controls.Add(zoomInButton);
            toolbarPanel.Controls.Add(zoomOutButton);
            toolbarPanel.Controls.Add(previousButton);
            toolbarPanel.Controls.Add(lastPageButton);
            toolbarPanel.Controls.Add(nextButton);
            toolbarPanel.Dock = (DockStyle)EmbeddedNumbers.ReadInt32(5295);
            toolbarPanel.Location = new Point(EmbeddedNumbers.ReadInt32(5299), EmbeddedNumbers.ReadInt32(5303));
            toolbarPanel.Margin = new Padding(EmbeddedNumbers.ReadInt32(5307));
            toolbarPanel.Name = EmbeddedStrings.ReadString(5051);
            toolbarPanel.Size = new Size(EmbeddedNumbers.ReadInt32(5311), EmbeddedNumbers.ReadInt32(5315));
            toolbarPanel.TabIndex = EmbeddedNumbers.ReadInt32(5319);
            // 
            // commentButton
            // 
            commentButton.Anchor = (AnchorStyles)EmbeddedNumbers.ReadInt32(5323);
            commentButton.FlatAppearance.BorderColor = Color.Silver;
            commentButton.FlatAppearance.MouseDownBackColor = Color.Gray;
            commentButton.FlatAppearance.MouseOverBackColor = Color.Gray;
            commentButton.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(5327);
            commentButton.Font = new Font(EmbeddedStrings.ReadString(5076), EmbeddedNumbers.ReadSingle(5331), (FontStyle)EmbeddedNumbers.ReadInt32(5335), (GraphicsUnit)EmbeddedNumbers.ReadInt32(5339), (byte)EmbeddedNumbers.ReadInt32(5343));
            commentButton.Image = Properties.Resources.comment32;
            commentButton.Location = new Point(EmbeddedNumbers.ReadInt32(5347), EmbeddedNumbers.ReadInt32(5351));
            commentButton.Margin = new Padding(EmbeddedNumbers.ReadInt32(5355));
            commentButton.Name = EmbeddedStrings.ReadString(6415);
            commentButton.Size = new Size(EmbeddedNumbers.ReadInt32(5359), EmbeddedNumbers.ReadInt32(5363));
            commentButton.TabIndex = EmbeddedNumbers.ReadInt32(5367);
            commentButton.TextAlign = (ContentAlignment)EmbeddedNumbers.ReadInt32(5371);
            commentButton.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(5375) != 0;
            commentButton.Click += new EventHandler(OnCommentClick);
            // 
            // verifyButton
            // 
            verifyButton.Anchor = (AnchorStyles)EmbeddedNumbers.ReadInt32(5379);
            verifyButton.FlatAppearance.BorderColor = Color.Silver;
            verifyButton.FlatAppearance.MouseDownBackColor = Color.Gray;
            verifyButton.FlatAppearance.MouseOverBackColor = Color.Gray;
            verifyButton.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(5383);
            verifyButton.Font = new Font(EmbeddedStrings.ReadString(5076), EmbeddedNumbers.ReadSingle(5387), (FontStyle)EmbeddedNumbers.ReadInt32(5391), (GraphicsUnit)EmbeddedNumbers.ReadInt32(5395), (byte)EmbeddedNumbers.ReadInt32(5399));
            verifyButton.Image = Properties.Resources.verify;
            verifyButton.ImageAlign = (ContentAlignment)EmbeddedNumbers.ReadInt32(5403);
            verifyButton.Location = new Point(EmbeddedNumbers.ReadInt32(5407), EmbeddedNumbers.ReadInt32(5411));
            verifyButton.Margin = new Padding(EmbeddedNumbers.ReadInt32(5415));
            verifyButton.Name = EmbeddedStrings.ReadString(5089);
            verifyButton.Size = new Size(EmbeddedNumbers.ReadInt32(5419), EmbeddedNumbers.ReadInt32(5423));
            verifyButton.TabIndex = EmbeddedNumbers.ReadInt32(5427);
            verifyButton.Text = EmbeddedStrings.ReadString(5108);
            verifyButton.TextAlign = (ContentAlignment)EmbeddedNumbers.ReadInt32(5431);
            verifyButton.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(5435) != 0;
            verifyButton.Click += new EventHandler(OnVerifyClick);
            // 
            // zoomLabel
            // 
            zoomLabel.Font = new Font(EmbeddedStrings.ReadString(1561), EmbeddedNumbers.ReadSingle(5439), (FontStyle)EmbeddedNumbers.ReadInt32(5443), (GraphicsUnit)EmbeddedNumbers.ReadInt32(5447), (byte)EmbeddedNumbers.ReadInt32(5451));
            zoomLabel.Image = (Image)resources.GetObject(EmbeddedStrings.ReadString(5125));
            zoomLabel.Location = new Point(EmbeddedNumbers.ReadInt32(5455), EmbeddedNumbers.ReadInt32(5459));
            zoomLabel.Margin = new Padding(EmbeddedNumbers.ReadInt32(5463), EmbeddedNumbers.ReadInt32(5467), EmbeddedNumbers.ReadInt32(5471), EmbeddedNumbers.ReadInt32(5475));
            zoomLabel.Name = EmbeddedStrings.ReadString(5150);
            zoomLabel.Size = new Size(EmbeddedNumbers.ReadInt32(5479), EmbeddedNumbers.ReadInt32(5483));
            zoomLabel.TabIndex = EmbeddedNumbers.ReadInt32(5487);
            // 
            // noFileLabel
            // 
            noFileLabel.Font = new Font(EmbeddedStrings.ReadString(1561), EmbeddedNumbers.ReadSingle(5491), (FontStyle)EmbeddedNumbers.ReadInt32(5495), (GraphicsUnit)EmbeddedNumbers.ReadInt32(5499), (byte)EmbeddedNumbers.ReadInt32(5503));
            noFileLabel.Image = (Image)resources.GetObject(EmbeddedStrings.ReadString(5163));
            noFileLabel.Location = new Point(EmbeddedNumbers.ReadInt32(5507), EmbeddedNumbers.ReadInt32(5511));
            noFileLabel.Margin = new Padding(EmbeddedNumbers.ReadInt32(5515), EmbeddedNumbers.ReadInt32(5519), EmbeddedNumbers.ReadInt32(5523), EmbeddedNumbers.ReadInt32(5527));
            noFileLabel.Name = EmbeddedStrings.ReadString(2572);
            noFileLabel.Size = new Size(EmbeddedNumbers.ReadInt32(5531), EmbeddedNumbers.ReadInt32(5535));
            noFileLabel.TabIndex = EmbeddedNumbers.ReadInt32(5539);
            // 
            // statusLabel
            // 
            statusLabel.Font = new Font(EmbeddedStrings.ReadString(1561), EmbeddedNumbers.ReadSingle(5543), (FontStyle)EmbeddedNumbers.ReadInt32(5547), (GraphicsUnit)EmbeddedNumbers.ReadInt32(5551), (byte)EmbeddedNumbers.ReadInt32(5555));
            statusLabel.Image = (Image)resources.GetObject(EmbeddedStrings.ReadString(5188));
            statusLabel.Location = new Point(EmbeddedNumbers.ReadInt32(5559), EmbeddedNumbers.ReadInt32(5563));
            statusLabel.Margin = new Padding(EmbeddedNumbers.ReadInt32(5567), EmbeddedNumbers.ReadInt32(5571), EmbeddedNumbers.ReadInt32(5575), EmbeddedNumbers.ReadInt32(5579));
            statusLabel.Name = EmbeddedStrings.ReadString(5213);
            statusLabel.Size = new Size(EmbeddedNumbers.ReadInt32(5583), EmbeddedNumbers.ReadInt32(5587));
            statusLabel.TabIndex = EmbeddedNumbers.ReadInt32(5591);
            // 
            // pageLabel
            // 
            pageLabel.Font = new Font(EmbeddedStrings.ReadString(1561), EmbeddedNumbers.ReadSingle(5595), (FontStyle)EmbeddedNumbers.ReadInt32(5599), (GraphicsUnit)EmbeddedNumbers.ReadInt32(5603), (byte)EmbeddedNumbers.ReadInt32(5607));
            pageLabel.Image = (Image)resources.GetObject(EmbeddedStrings.ReadString(5226));
            pageLabel.Location = new Point(EmbeddedNumbers.ReadInt32(5611), EmbeddedNumbers.ReadInt32(5615));
            pageLabel.Margin = new Padding(EmbeddedNumbers.ReadInt32(5619), EmbeddedNumbers.ReadInt32(5623), EmbeddedNumbers.ReadInt32(5627), EmbeddedNumbers.ReadInt32(5631));
            pageLabel.Name = EmbeddedStrings.ReadString(5251);
            pageLabel.Size = new Size(EmbeddedNumbers.ReadInt32(5635), EmbeddedNumbers.ReadInt32(5639));
            pageLabel.TabIndex = EmbeddedNumbers.ReadInt32(5643);
            // 
            // pageCountLabel
            // 
            pageCountLabel.AutoSize = EmbeddedNumbers.ReadInt32(5647) != 0;
            pageCountLabel.Font = new Font(EmbeddedStrings.ReadString(1561), EmbeddedNumbers.ReadSingle(5651), (FontStyle)EmbeddedNumbers.ReadInt32(5655), (GraphicsUnit)EmbeddedNumbers.ReadInt32(5659), (byte)EmbeddedNumbers.ReadInt32(5663));
            pageCountLabel.Location = new Point(EmbeddedNumbers.ReadInt32(5667), EmbeddedNumbers.ReadInt32(5671));
            pageCountLabel.Margin = new Padding(EmbeddedNumbers.ReadInt32(5675), EmbeddedNumbers.ReadInt32(5679), EmbeddedNumbers.ReadInt32(5683), EmbeddedNumbers.ReadInt32(5687));
            pageCountLabel.Name = EmbeddedStrings.ReadString(5264);
            pageCountLabel.Size = new Size(EmbeddedNumbers.ReadInt32(5691), EmbeddedNumbers.ReadInt32(5695));
            pageCountLabel.TabIndex = EmbeddedNumbers.ReadInt32(5699);
            pageCountLabel.Text = EmbeddedStrings.ReadString(3623);
            // 
            // pageNumberBox
            // 
            pageNumberBox.BorderStyle = (BorderStyle)EmbeddedNumbers.ReadInt32(5703);
            pageNumberBox.Font = new Font(EmbeddedStrings.ReadString(5287), EmbeddedNumbers.ReadSingle(5707), (FontStyle)EmbeddedNumbers.ReadInt32(5711), (GraphicsUnit)EmbeddedNumbers.ReadInt32(5715), (byte)EmbeddedNumbers.ReadInt32(5719));
            pageNumberBox.Location = new Point(EmbeddedNumbers.ReadInt32(5723), EmbeddedNumbers.ReadInt32(5727));
            pageNumberBox.Margin = new Padding(EmbeddedNumbers.ReadInt32(5731));
            pageNumberBox.Multiline = EmbeddedNumbers.ReadInt32(5735) != 0;
            pageNumberBox.Name = EmbeddedStrings.ReadString(5318);
            pageNumberBox.Size = new Size(EmbeddedNumbers.ReadInt32(5739), EmbeddedNumbers.ReadInt32(5743));
            pageNumberBox.TabIndex = EmbeddedNumbers.ReadInt32(5747);
            pageNumberBox.Text = EmbeddedStrings.ReadString(3620);
            pageNumberBox.TextAlign = (HorizontalAlignment)EmbeddedNumbers.ReadInt32(5751);
            pageNumberBox.KeyPress += new KeyPressEventHandler(OnPageKeyPress);
            pageNumberBox.Leave += new EventHandler(OnPageNumberEntered);
            // 
            // signButton
            // 
            signButton.Anchor = (AnchorStyles)EmbeddedNumbers.ReadInt32(5755);
            signButton.FlatAppearance.BorderColor = Color.Silver;
            signButton.FlatAppearance.MouseDownBackColor = Color.Gray;
            signButton.FlatAppearance.MouseOverBackColor = Color.Gray;
            signButton.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(5759);
            signButton.Font = new Font(EmbeddedStrings.ReadString(5076), EmbeddedNumbers.ReadSingle(5763), (FontStyle)EmbeddedNumbers.ReadInt32(5767), (GraphicsUnit)EmbeddedNumbers.ReadInt32(5771), (byte)EmbeddedNumbers.ReadInt32(5775));
            signButton.Image = Properties.Resources.sign;
            signButton.ImageAlign = (ContentAlignment)EmbeddedNumbers.ReadInt32(5779);
            signButton.Location = new Point(EmbeddedNumbers.ReadInt32(5783), EmbeddedNumbers.ReadInt32(5787));
            signButton.Margin = new Padding(EmbeddedNumbers.ReadInt32(5791));
            signButton.Name = EmbeddedStrings.ReadString(5347);
            signButton.Size = new Size(EmbeddedNumbers.ReadInt32(5795), EmbeddedNumbers.ReadInt32(5799));
            signButton.TabIndex = EmbeddedNumbers.ReadInt32(5803);
            signButton.Text = EmbeddedStrings.ReadString(6436);
            signButton.TextAlign = (ContentAlignment)EmbeddedNumbers.ReadInt32(5807);
            signButton.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(5811) != 0;
            signButton.Click += new EventHandler(OnSignClick);
            // 
            // rotateButton
            // 
            rotateButton.FlatAppearance.BorderColor = Color.Silver;
            rotateButton.FlatAppearance.MouseDownBackColor = Color.Gray;
            rotateButton.FlatAppearance.MouseOverBackColor = Color.Gray;
            rotateButton.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(5815);
            rotateButton.Image = Properties.Resources.ic_rotation;
            rotateButton.Location = new Point(EmbeddedNumbers.ReadInt32(5819), EmbeddedNumbers.ReadInt32(5823));
            rotateButton.Margin = new Padding(EmbeddedNumbers.ReadInt32(5827));
            rotateButton.Name = EmbeddedStrings.ReadString(5385);
            rotateButton.Size = new Size(EmbeddedNumbers.ReadInt32(5831), EmbeddedNumbers.ReadInt32(5835));
            rotateButton.TabIndex = EmbeddedNumbers.ReadInt32(5839);
            rotateButton.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(5843) != 0;
            rotateButton.Click += new EventHandler(OnRotateClick);
            // 
            // zoomWidthButton
            // 
            zoomWidthButton.FlatAppearance.BorderColor = Color.Silver;
            zoomWidthButton.FlatAppearance.MouseDownBackColor = Color.Gray;
            zoomWidthButton.FlatAppearance.MouseOverBackColor = Color.Gray;
            zoomWidthButton.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(5847);
            zoomWidthButton.Image = Properties.Resources.fitwidth;
            zoomWidthButton.Location = new Point(EmbeddedNumbers.ReadInt32(5851), EmbeddedNumbers.ReadInt32(5855));
            zoomWidthButton.Margin = new Padding(EmbeddedNumbers.ReadInt32(5859));
            zoomWidthButton.Name = EmbeddedStrings.ReadString(5408);
            zoomWidthButton.Size = new Size(EmbeddedNumbers.ReadInt32(5863), EmbeddedNumbers.ReadInt32(5867));
            zoomWidthButton.TabIndex = EmbeddedNumbers.ReadInt32(5871);
            zoomWidthButton.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(5875) != 0;
            zoomWidthButton.Click += new EventHandler(OnZoomWidthClick);
            // 
            // zoomHeightButton
            // 
            zoomHeightButton.FlatAppearance.BorderColor = Color.Silver;
            zoomHeightButton.FlatAppearance.MouseDownBackColor = Color.Gray;
            zoomHeightButton.FlatAppearance.MouseOverBackColor = Color.Gray;
            zoomHeightButton.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(5879);
            zoomHeightButton.Image = Properties.Resources.fitpage;
            zoomHeightButton.Location = new Point(EmbeddedNumbers.ReadInt32(5883), EmbeddedNumbers.ReadInt32(5887));
            zoomHeightButton.Margin = new Padding(EmbeddedNumbers.ReadInt32(5891));
            zoomHeightButton.Name = EmbeddedStrings.ReadString(5431);
            zoomHeightButton.Size = new Size(EmbeddedNumbers.ReadInt32(5895), EmbeddedNumbers.ReadInt32(5899));
            zoomHeightButton.TabIndex = EmbeddedNumbers.ReadInt32(5903);
            zoomHeightButton.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(5907) != 0;
            zoomHeightButton.Click += new EventHandler(OnZoomHeightClick);
            // 
            // zoomInButton
            // 
            zoomInButton.FlatAppearance.BorderColor = Color.Silver;
            zoomInButton.FlatAppearance.MouseDownBackColor = Color.Gray;
            zoomInButton.FlatAppearance.MouseOverBackColor = Color.Gray;
            zoomInButton.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(5911);
            zoomInButton.Image = Properties.Resources.zoomin;
            zoomInButton.Location = new Point(EmbeddedNumbers.ReadInt32(5915), EmbeddedNumbers.ReadInt32(5919));
            zoomInButton.Margin = new Padding(EmbeddedNumbers.ReadInt32(5923));
            zoomInButton.Name = EmbeddedStrings.ReadString(5452);
            zoomInButton.Size = new Size(EmbeddedNumbers.ReadInt32(5927), EmbeddedNumbers.ReadInt32(5931));
            zoomInButton.TabIndex = EmbeddedNumbers.ReadInt32(5935);
            zoomInButton.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(5939) != 0;
            zoomInButton.Click += new EventHandler(OnZoomInClick);
            // 
            // zoomOutButton
            // 
            zoomOutButton.FlatAppearance.BorderColor = Color.Silver;
            zoomOutButton.FlatAppearance.MouseDownBackColor = Color.Gray;
            zoomOutButton.FlatAppearance.MouseOverBackColor = Color.Gray;
            zoomOutButton.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(5943);
            zoomOutButton.Image = Properties.Resources.zoomout;
            zoomOutButton.Location = new Point(EmbeddedNumbers.ReadInt32(5947), EmbeddedNumbers.ReadInt32(5951));
            zoomOutButton.Margin = new Padding(EmbeddedNumbers.ReadInt32(5955));
            zoomOutButton.Name = EmbeddedStrings.ReadString(5471);
            zoomOutButton.Size = new Size(EmbeddedNumbers.ReadInt32(5959), EmbeddedNumbers.ReadInt32(5963));
            zoomOutButton.TabIndex = EmbeddedNumbers.ReadInt32(5967);
            zoomOutButton.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(5971) != 0;
            zoomOutButton.Click += new EventHandler(OnZoomOutClick);
            // 
            // previousButton
            // 
            previousButton.FlatAppearance.BorderColor = Color.Silver;
            previousButton.FlatAppearance.MouseDownBackColor = Color.Gray;
            previousButton.FlatAppearance.MouseOverBackColor = Color.Gray;
            previousButton.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(5975);
            previousButton.Image = Properties.Resources.arrowup32;
            previousButton.Location = new Point(EmbeddedNumbers.ReadInt32(5979), EmbeddedNumbers.ReadInt32(5983));
            previousButton.Margin = new Padding(EmbeddedNumbers.ReadInt32(5987));
            previousButton.Name = EmbeddedStrings.ReadString(5492);
            previousButton.Size = new Size(EmbeddedNumbers.ReadInt32(5991), EmbeddedNumbers.ReadInt32(5995));
            previousButton.TabIndex = EmbeddedNumbers.ReadInt32(5999);
            previousButton.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(6003) != 0;
            previousButton.Click += new EventHandler(OnPreviousClick);
            // 
            // lastPageButton
            // 
            lastPageButton.FlatAppearance.BorderColor = Color.Silver;
            lastPageButton.FlatAppearance.MouseDownBackColor = Color.Gray;
            lastPageButton.FlatAppearance.MouseOverBackColor = Color.Gray;
            lastPageButton.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(6007);
            lastPageButton.Image = Properties.Resources.icon_last_page;
            lastPageButton.Location = new Point(EmbeddedNumbers.ReadInt32(6011), EmbeddedNumbers.ReadInt32(6015));
            lastPageButton.Margin = new Padding(EmbeddedNumbers.ReadInt32(6019));
            lastPageButton.Name = EmbeddedStrings.ReadString(5511);
            lastPageButton.Size = new Size(EmbeddedNumbers.ReadInt32(6023), EmbeddedNumbers.ReadInt32(6027));
            lastPageButton.TabIndex = EmbeddedNumbers.ReadInt32(6031);
            lastPageButton.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(6035) != 0;
            lastPageButton.Click += new EventHandler(OnLastPageClick);
            // 
            // nextButton
            // 
            nextButton.FlatAppearance.BorderColor = Color.Silver;
            nextButton.FlatAppearance.MouseDownBackColor = Color.Gray;
            nextButton.FlatAppearance.MouseOverBackColor = Color.Gray;
            nextButton.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(6039);
            nextButton.Image = Properties.Resources.arrowdown32;
            nextButton.Location = new Point(EmbeddedNumbers.ReadInt32(6043), EmbeddedNumbers.ReadInt32(6047));
            nextButton.Margin = new Padding(EmbeddedNumbers.ReadInt32(6051));
            nextButton.Name = EmbeddedStrings.ReadString(5542);
            nextButton.Size = new Size(EmbeddedNumbers.ReadInt32(6055), EmbeddedNumbers.ReadInt32(6059));
            nextButton.TabIndex = EmbeddedNumbers.ReadInt32(6063);
            nextButton.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(6067) != 0;
            nextButton.Click += new EventHandler(OnNextClick);
            // 
            // sidebarPanel
            // 
            sidebarPanel.BackColor = SystemColors.ControlDark;
            sidebarPanel.Controls.Add(splitContainer);
            sidebarPanel.Dock = (DockStyle)EmbeddedNumbers.ReadInt32(6071);
            sidebarPanel.Location = new Point(EmbeddedNumbers.ReadInt32(6075), EmbeddedNumbers.ReadInt32(6079));
            sidebarPanel.Margin = new Padding(EmbeddedNumbers.ReadInt32(6083));
            sidebarPanel.Name = EmbeddedStrings.ReadString(5565);
            sidebarPanel.Size = new Size(EmbeddedNumbers.ReadInt32(6087), EmbeddedNumbers.ReadInt32(6091));
            sidebarPanel.TabIndex = EmbeddedNumbers.ReadInt32(6095);
            // 
            // splitContainer
            // 
            splitContainer.BorderStyle = (BorderStyle)EmbeddedNumbers.ReadInt32(6099);
            splitContainer.Dock = (DockStyle)EmbeddedNumbers.ReadInt32(6103);
            splitContainer.FixedPanel = (FixedPanel)EmbeddedNumbers.ReadInt32(6107);
            splitContainer.Location = new Point(EmbeddedNumbers.ReadInt32(6111), EmbeddedNumbers.ReadInt32(6115));
            splitContainer.Margin = new Padding(EmbeddedNumbers.ReadInt32(6119));
            splitContainer.Name = EmbeddedStrings.ReadString(5588);
            splitContainer.Panel1.Controls.Add(pageHostPanel);
            splitContainer.Panel2.AutoScroll = EmbeddedNumbers.ReadInt32(6123) != 0;
            splitContainer.Size = new Size(EmbeddedNumbers.ReadInt32(6127), EmbeddedNumbers.ReadInt32(6131));
            splitContainer.SplitterDistance = EmbeddedNumbers.ReadInt32(6135);
            splitContainer.SplitterWidth = EmbeddedNumbers.ReadInt32(6139);
            splitContainer.TabIndex = EmbeddedNumbers.ReadInt32(6143);
            // 
            // pageHostPanel
            // 
            pageHostPanel.Controls.Add(titleLabel);
            pageHostPanel.Controls.Add(scrollPanel);
            pageHostPanel.Controls.Add(signatureTree);
            pageHostPanel.Dock = (DockStyle)EmbeddedNumbers.ReadInt32(6147);
            pageHostPanel.Location = new Point(EmbeddedNumbers.ReadInt32(6151), EmbeddedNumbers.ReadInt32(6155));
            pageHostPanel.Margin = new Padding(EmbeddedNumbers.ReadInt32(6159));
            pageHostPanel.Name = EmbeddedStrings.ReadString(5617);
            pageHostPanel.Size = new Size(EmbeddedNumbers.ReadInt32(6163), EmbeddedNumbers.ReadInt32(6167));
            pageHostPanel.TabIndex = EmbeddedNumbers.ReadInt32(6171);
            // 
            // titleLabel
            // 
            titleLabel.BackColor = Color.Ivory;
            titleLabel.Dock = (DockStyle)EmbeddedNumbers.ReadInt32(6175);
            titleLabel.Location = new Point(EmbeddedNumbers.ReadInt32(6179), EmbeddedNumbers.ReadInt32(6183));
            titleLabel.Margin = new Padding(EmbeddedNumbers.ReadInt32(6187), EmbeddedNumbers.ReadInt32(6191), EmbeddedNumbers.ReadInt32(6195), EmbeddedNumbers.ReadInt32(6199));
            titleLabel.Name = EmbeddedStrings.ReadString(5654);
            titleLabel.Size = new Size(EmbeddedNumbers.ReadInt32(6203), EmbeddedNumbers.ReadInt32(6207));
            titleLabel.TabIndex = EmbeddedNumbers.ReadInt32(6211);
            titleLabel.Text = EmbeddedStrings.ReadString(5667);
            // 
            // scrollPanel
            // 
            scrollPanel.BackColor = SystemColors.Control;
            scrollPanel.Controls.Add(infoLabel);
            scrollPanel.Controls.Add(closeButton);
            scrollPanel.Dock = (DockStyle)EmbeddedNumbers.ReadInt32(6215);
            scrollPanel.Location = new Point(EmbeddedNumbers.ReadInt32(6219), EmbeddedNumbers.ReadInt32(6223));
            scrollPanel.Margin = new Padding(EmbeddedNumbers.ReadInt32(6227));
            scrollPanel.Name = EmbeddedStrings.ReadString(6065);
            scrollPanel.Size = new Size(EmbeddedNumbers.ReadInt32(6231), EmbeddedNumbers.ReadInt32(6235));
            scrollPanel.TabIndex = EmbeddedNumbers.ReadInt32(6239);
            // 
            // infoLabel
            // 
            infoLabel.AutoSize = EmbeddedNumbers.ReadInt32(6243) != 0;
            infoLabel.Font = new Font(EmbeddedStrings.ReadString(1561), EmbeddedNumbers.ReadSingle(6247), (FontStyle)EmbeddedNumbers.ReadInt32(6251), (GraphicsUnit)EmbeddedNumbers.ReadInt32(6255), (byte)EmbeddedNumbers.ReadInt32(6259));
            infoLabel.ForeColor = SystemColors.ControlText;
            infoLabel.Location = new Point(EmbeddedNumbers.ReadInt32(6263), EmbeddedNumbers.ReadInt32(6267));
            infoLabel.Margin = new Padding(EmbeddedNumbers.ReadInt32(6271), EmbeddedNumbers.ReadInt32(6275), EmbeddedNumbers.ReadInt32(6279), EmbeddedNumbers.ReadInt32(6283));
            infoLabel.Name = EmbeddedStrings.ReadString(6100);
            infoLabel.Size = new Size(EmbeddedNumbers.ReadInt32(6287), EmbeddedNumbers.ReadInt32(6291));
            infoLabel.TabIndex = EmbeddedNumbers.ReadInt32(6295);
            infoLabel.Text = EmbeddedStrings.ReadString(6113);
            // 
            // closeButton
            // 
            closeButton.Anchor = (AnchorStyles)EmbeddedNumbers.ReadInt32(6299);
            closeButton.FlatAppearance.BorderSize = EmbeddedNumbers.ReadInt32(6303);
            closeButton.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(6307);
            closeButton.Image = Properties.Resources.collapse;
            closeButton.Location = new Point(EmbeddedNumbers.ReadInt32(6311), EmbeddedNumbers.ReadInt32(6315));
            closeButton.Margin = new Padding(EmbeddedNumbers.ReadInt32(6319));
            closeButton.Name = EmbeddedStrings.ReadString(6146);
            closeButton.Size = new Size(EmbeddedNumbers.ReadInt32(6323), EmbeddedNumbers.ReadInt32(6327));
            closeButton.TabIndex = EmbeddedNumbers.ReadInt32(6331);
            closeButton.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(6335) != 0;
            closeButton.Click += new EventHandler(OnPanelCollapseChanged);
            // 
            // signatureTree
            // 
            signatureTree.Anchor = (AnchorStyles)EmbeddedNumbers.ReadInt32(6339);
            signatureTree.BackColor = Color.WhiteSmoke;
            signatureTree.BorderStyle = (BorderStyle)EmbeddedNumbers.ReadInt32(6343);
            signatureTree.ImageIndex = EmbeddedNumbers.ReadInt32(6347);
            signatureTree.ImageList = thumbnailImages;
            signatureTree.Indent = EmbeddedNumbers.ReadInt32(6351);
            signatureTree.Location = new Point(EmbeddedNumbers.ReadInt32(6355), EmbeddedNumbers.ReadInt32(6359));
            signatureTree.Margin = new Padding(EmbeddedNumbers.ReadInt32(6363));
            signatureTree.Name = EmbeddedStrings.ReadString(6181);
            signatureTree.SelectedImageIndex = EmbeddedNumbers.ReadInt32(6367);
            signatureTree.ShowLines = EmbeddedNumbers.ReadInt32(6371) != 0;
            signatureTree.ShowRootLines = EmbeddedNumbers.ReadInt32(6375) != 0;
            signatureTree.Size = new Size(EmbeddedNumbers.ReadInt32(6379), EmbeddedNumbers.ReadInt32(6383));
            signatureTree.TabIndex = EmbeddedNumbers.ReadInt32(6387);
            signatureTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(OnTreeNodeClick);
            // 
            // thumbnailImages
            // 
            thumbnailImages.ImageStream = (ImageListStreamer)resources.GetObject(EmbeddedStrings.ReadString(6208));
            thumbnailImages.TransparentColor = Color.Transparent;
            thumbnailImages.Images.SetKeyName(EmbeddedNumbers.ReadInt32(6391), EmbeddedStrings.ReadString(6253));
            thumbnailImages.Images.SetKeyName(EmbeddedNumbers.ReadInt32(6395), EmbeddedStrings.ReadString(6274));
            thumbnailImages.Images.SetKeyName(EmbeddedNumbers.ReadInt32(6399), EmbeddedStrings.ReadString(6291));
            thumbnailImages.Images.SetKeyName(EmbeddedNumbers.ReadInt32(6403), EmbeddedStrings.ReadString(6310));
            // 
            // PdfViewer
            // 
            this.AutoScaleDimensions = new SizeF(EmbeddedNumbers.ReadSingle(6407), EmbeddedNumbers.ReadSingle(6411));
            this.AutoScaleMode = (AutoScaleMode)EmbeddedNumbers.ReadInt32(6415);
            this.Controls.Add(sidebarPanel);
            this.Controls.Add(toolbarPanel);
            this.Margin = new Padding(EmbeddedNumbers.ReadInt32(6419));
            this.MinimumSize = new Size(EmbeddedNumbers.ReadInt32(6423), EmbeddedNumbers.ReadInt32(6427));
            this.Name = EmbeddedStrings.ReadString(6465);
            this.Size = new Size(EmbeddedNumbers.ReadInt32(6431), EmbeddedNumbers.ReadInt32(6435));
            this.Resize += new EventHandler(OnPanelResize);
            toolbarPanel.ResumeLayout(EmbeddedNumbers.ReadInt32(6439) != 0);
            toolbarPanel.PerformLayout();
            sidebarPanel.ResumeLayout(EmbeddedNumbers.ReadInt32(6443) != 0);
            splitContainer.Panel1.ResumeLayout(EmbeddedNumbers.ReadInt32(6447) != 0);
            ((ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(EmbeddedNumbers.ReadInt32(6451) != 0);
            pageHostPanel.ResumeLayout(EmbeddedNumbers.ReadInt32(6455) != 0);
            scrollPanel.ResumeLayout(EmbeddedNumbers.ReadInt32(6459) != 0);
            scrollPanel.PerformLayout();
            this.ResumeLayout(EmbeddedNumbers.ReadInt32(6463) != 0);
        }
    }
}
