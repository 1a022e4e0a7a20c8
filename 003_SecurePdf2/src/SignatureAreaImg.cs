/*
 * Renders the image shown inside a PDF signature box: the signer's name, the email, and either a
 * signing time or a pending notice, drawn over the sigBg1 resource. The constructor picks the
 * mode, InitSAImage builds the three-line text and CreateImage draws it. Img is created once in
 * the constructor and never redrawn.
 */
using System;
using System.Drawing;

namespace SecurePdf2
{
    public class SignatureAreaImg
    {
        #region Private fields
        private String _name;
        private String _email;
        private String _time;
        /// <summary>
        /// True only for the three-argument constructor; it selects the time line and blue text
        /// instead of the pending line and gray text.
        /// </summary>
        private Boolean isSign;
        private Bitmap _img;
        #endregion
        #region Public properties
        public Bitmap Img
        {
            get { return _img; }
        }
        #endregion
        #region Constructors
        public SignatureAreaImg(String _name, String _email)
        {
            this._name = _name;
            this._email = _email;
            this.isSign = false;
            this._img = InitSAImage();
        }
        public SignatureAreaImg(String _name, String _email, String _time)
        {
            this._name = _name;
            this._email = _email;
            this._time = _time;
            this.isSign = true;
            this._img = InitSAImage();
        }
        #endregion
        #region Private methods
        private Bitmap InitSAImage()
        {
            String text = String.Empty;
            // The time string is printed as given, with a fixed GMT+7 label; it is not converted.
            if (isSign)
                text = String.Format("Người ký: {0}\r\nEmail: {1}\r\n{2} GMT+7", _name, _email, _time);
            else
                text = String.Format("Người ký: {0}\r\nEmail: {1}\r\n{2}", _name, _email, "Đang chờ ký.");
            return CreateImage(text, isSign);
        }
        #endregion
        #region Static methods
        /// <summary>
        /// Scales the background to 220x60 and draws the text from (2,2) in Tahoma 10 without
        /// wrapping, so text that runs past the canvas is lost. Every intermediate object is
        /// disposed, and the caller owns the returned Bitmap.
        /// </summary>
        public static Bitmap CreateImage(String text, Boolean isSignature)
        {
            Bitmap background = new Bitmap(Properties.Resources.sigBg1);
            Image resized = new Bitmap(background, new Size(220, 60));
            Bitmap result = new Bitmap(resized);
            resized.Dispose();
            Graphics graphics = Graphics.FromImage(result);
            SolidBrush brush = new SolidBrush(Color.Blue);
            if (!isSignature)
            {
                brush.Dispose();
                brush = new SolidBrush(Color.Gray);
            }
            Font font = new Font("Tahoma", 10f, FontStyle.Regular);
            graphics.DrawString(text, font, brush, new PointF(2f, 2f));
            font.Dispose();
            brush.Dispose();
            graphics.Dispose();
            background.Dispose();
            return result;
        }
        #endregion
    }
}
