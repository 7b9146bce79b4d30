using System;
using System.Drawing;

namespace BriviZo
{
    /// <summary>
    /// Writes three byte planes into a bitmap: plane 2 is red, plane 1 green and plane 0 blue, the
    /// order in which frmReg.processImageP reads them back.
    /// </summary>
    public class genImgUtil
    {
        public genImgUtil()
        {
        }

        public void set24ImgPixels(byte[,,] planes, Bitmap bmp)
        {
            int width = Math.Min(planes.GetLength(1), bmp.Width);
            int height = Math.Min(planes.GetLength(2), bmp.Height);
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    bmp.SetPixel(x, y, Color.FromArgb(planes[2, x, y], planes[1, x, y], planes[0, x, y]));
                }
            }
        }
    }
}
