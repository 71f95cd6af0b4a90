// Stand-in for BarcodeLib: the Barcode class with the members and Encode overloads the client
// calls (including the ones that take the label text last). The bars are drawn by ZXing.Net;
// the label is written under them.
using System;
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace BarcodeLib
{
    public enum TYPE
    {
        CODE128
    }

    public enum LabelPositions
    {
        BOTTOMCENTER
    }

    public class Barcode
    {
        public Barcode()
        {
            RotateFlipType = RotateFlipType.RotateNoneFlipNone;
            LabelPosition = LabelPositions.BOTTOMCENTER;
        }

        public RotateFlipType RotateFlipType { get; set; }
        public bool IncludeLabel { get; set; }
        public LabelPositions LabelPosition { get; set; }
        public Font LabelFont { get; set; }

        /// <summary>
        /// Encodes at BarcodeLib's default size of 300 x 150 pixels.
        /// </summary>
        public Image Encode(TYPE type, string data, string label)
        {
            return Encode(type, data, 300, 150, label);
        }

        /// <summary>
        /// Draws the bars for data in a width x height image; with IncludeLabel the label (or,
        /// when it is null, the data) is centred below them. The image is then rotated by
        /// RotateFlipType.
        /// </summary>
        public Image Encode(TYPE type, string data, int width, int height, string label)
        {
            Bitmap image = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
                int labelHeight = IncludeLabel ? (int)Math.Ceiling(LabelFont.GetHeight(graphics)) : 0;
                BarcodeWriter writer = new BarcodeWriter
                {
                    Format = BarcodeFormat.CODE_128,
                    Options = new EncodingOptions { Width = width, Height = height - labelHeight, PureBarcode = true }
                };
                using (Bitmap bars = writer.Write(data))
                {
                    graphics.DrawImage(bars, 0, 0, width, height - labelHeight);
                }
                if (IncludeLabel)
                {
                    using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center })
                    {
                        graphics.DrawString(label ?? data, LabelFont, Brushes.Black, new RectangleF(0, height - labelHeight, width, labelHeight), format);
                    }
                }
            }
            image.RotateFlip(RotateFlipType);
            return image;
        }
    }
}
