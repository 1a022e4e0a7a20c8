/*
 * A settings dialog that edits one Configuration object. One tab lists the signer profiles in a
 * list box and edits the selected profile in a property grid. The other tab edits the
 * configuration itself in a second grid. Every profile change goes through RefreshProfiles, which
 * rebuilds the list, marks the default profile with "* " and reselects an index, so list positions
 * match profile indexes. Edits stay in memory; only OK writes them with Save.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VELTARA.Configuration;

namespace VELTARA.PdfViewer
{
    /// <summary>
    /// Settings of the PDF signer: the signer profiles (name, appearance, what the description shows,
    /// image, the default one) and the checking, timestamp and proxy settings. OK saves them.
    /// </summary>
    public class frmConfig : Form
    {
        private readonly Configuration.Configuration config = new Configuration.Configuration();

        /// <param name="showProfiles">open on the signer profiles rather than on the other settings</param>
        public frmConfig(bool showProfiles)
        {
            InitializeComponent();
            gridSettings.SelectedObject = config;
            tabs.SelectedTab = showProfiles ? tabProfiles : tabSettings;
            // Starts on the first profile, or on no selection (-1) when there are no profiles.
            RefreshProfiles(config.PdfSignerProfiles.Count > 0 ? 0 : -1);
        }

        private void RefreshProfiles(int selected)
        {
            lstProfiles.Items.Clear();
            for (int i = 0; i < config.PdfSignerProfiles.Count; i++)
                lstProfiles.Items.Add((i == config.PdfSignerProfiles.DefaultSigner ? "* " : "") + config.PdfSignerProfiles[i].Name);
            // Clamps an index that no longer exists. For example, after the profile at index 2 of
            // three is deleted, two items remain, so index 1 is selected. With no items left, the
            // index becomes -1.
            lstProfiles.SelectedIndex = Math.Min(selected, lstProfiles.Items.Count - 1);
            // Called directly so the grid and buttons follow the rebuilt list in every case,
            // including an empty one.
            lstProfiles_SelectedIndexChanged(null, null);
        }

        private SignerProfile SelectedProfile
        {
            get { return lstProfiles.SelectedIndex < 0 ? null : config.PdfSignerProfiles[lstProfiles.SelectedIndex]; }
        }

        private void lstProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            gridProfile.SelectedObject = SelectedProfile;
            // The Delete, Image and Default handlers read the selection without checking it, so
            // these buttons must stay disabled while nothing is selected.
            btnDelete.Enabled = btnImage.Enabled = btnDefault.Enabled = SelectedProfile != null;
        }

        private void gridProfile_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The list is rebuilt so that a renamed profile shows its new name.
            RefreshProfiles(lstProfiles.SelectedIndex);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The name is built from Count + 1, so after deletions a new name can match an
            // existing one.
            config.PdfSignerProfiles.Add(new SignerProfile("Mẫu " + (config.PdfSignerProfiles.Count + 1), null) { ShowLabel = true, ShowDate = true });
            if (config.PdfSignerProfiles.DefaultSigner < 0)
                config.PdfSignerProfiles.DefaultSigner = 0;
            RefreshProfiles(config.PdfSignerProfiles.Count - 1);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            int index = lstProfiles.SelectedIndex;
            config.PdfSignerProfiles.RemoveAt(index);
            SignerProfiles profiles = config.PdfSignerProfiles;
            // Keeps DefaultSigner on the same profile. For example, deleting index 1 while the
            // default is 3 shifts the default to 2. Deleting the default itself moves it to the
            // first profile, or to -1 when none remain.
            if (profiles.DefaultSigner == index)
                profiles.DefaultSigner = profiles.Count > 0 ? 0 : -1;
            else if (profiles.DefaultSigner > index)
                profiles.DefaultSigner--;
            RefreshProfiles(index);
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            config.PdfSignerProfiles.DefaultSigner = lstProfiles.SelectedIndex;
            RefreshProfiles(lstProfiles.SelectedIndex);
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Ảnh (*.png;*.jpg;*.bmp)|*.png;*.jpg;*.jpeg;*.bmp" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    // Every accepted format is stored as PNG Base64. A file that fails to load
                    // ends in the catch below, which shows its message.
                    using (Image image = Image.FromFile(dialog.FileName))
                    using (MemoryStream png = new MemoryStream())
                    {
                        image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                        SelectedProfile.ImageBase64 = Convert.ToBase64String(png.ToArray());
                    }
                    // Refreshes the grid so it shows the new ImageBase64 value.
                    gridProfile.Refresh();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                config.Save();
                // Setting DialogResult closes the modal dialog. If Save throws, the dialog stays
                // open and shows the error.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private TabControl tabs;
        private TabPage tabProfiles;
        private TabPage tabSettings;
        private ListBox lstProfiles;
        private PropertyGrid gridProfile;
        private PropertyGrid gridSettings;
        private FlowLayoutPanel panProfileButtons;
        private FlowLayoutPanel panButtons;
        private Button btnAdd;
        private Button btnDelete;
        private Button btnDefault;
        private Button btnImage;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            tabs = new TabControl { Dock = DockStyle.Fill };
            tabProfiles = new TabPage("Mẫu chữ ký");
            tabSettings = new TabPage("Kiểm tra và kết nối");
            lstProfiles = new ListBox { Dock = DockStyle.Left, Width = 170, IntegralHeight = false };
            gridProfile = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            panProfileButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, Padding = new Padding(2) };
            btnAdd = new Button { Text = "Thêm", Size = new Size(90, 26) };
            btnDelete = new Button { Text = "Xóa", Size = new Size(90, 26) };
            btnDefault = new Button { Text = "Mặc định", Size = new Size(90, 26) };
            btnImage = new Button { Text = "Chọn ảnh ...", Size = new Size(100, 26) };
            gridSettings = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            panButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            btnCancel = new Button { Text = "Hủy", Size = new Size(90, 28), DialogResult = DialogResult.Cancel };
            btnOK = new Button { Text = "Đồng ý", Size = new Size(90, 28) };

            lstProfiles.SelectedIndexChanged += lstProfiles_SelectedIndexChanged;
            gridProfile.PropertyValueChanged += gridProfile_PropertyValueChanged;
            btnAdd.Click += btnAdd_Click;
            btnDelete.Click += btnDelete_Click;
            btnDefault.Click += btnDefault_Click;
            btnImage.Click += btnImage_Click;
            btnOK.Click += btnOK_Click;

            panProfileButtons.Controls.AddRange(new Control[] { btnAdd, btnDelete, btnDefault, btnImage });
            tabProfiles.Controls.AddRange(new Control[] { gridProfile, lstProfiles, panProfileButtons });
            tabSettings.Controls.Add(gridSettings);
            tabs.TabPages.AddRange(new[] { tabProfiles, tabSettings });
            panButtons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.AddRange(new Control[] { tabs, panButtons });

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(600, 440);
            MinimumSize = new Size(520, 360);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Text = "Cấu hình";
        }
    }
}
