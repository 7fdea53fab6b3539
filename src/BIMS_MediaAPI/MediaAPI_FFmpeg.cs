/*
 * Scales I420 frames by nearest-neighbour sampling and converts I420 to 24-bit pixel rows in B, G,
 * R order, each row padded to a multiple of four bytes, using BT.601 integer coefficients.
 * YUVResize runs the same plane resizer three times: once on Y, then on U and V at half width and
 * height. YUV2RGB24_FFmpeg copies the unmanaged frame into a managed buffer, converts each pixel
 * through clamp, then copies the padded rows back out in one block. Odd widths or heights lose the
 * last chroma column or row to the >>1 shifts.
 */
using System;
using System.Runtime.InteropServices;

namespace BIMS_MediaAPI
{
    /// <summary>
    /// YUV420（I420）帧的缩放与到RGB24的转换
    /// </summary>
    public static class MediaAPI_FFmpeg
    {
        //缩放I420帧的三个平面（最近邻取样）
        public static void YUVResize(byte[] src, int src_width, int src_height, byte[] dst, int dst_width, int dst_height)
        {
            int src_ySize = src_width * src_height;
            int dst_ySize = dst_width * dst_height;
            resizePlane(src, 0, src_width, src_height, dst, 0, dst_width, dst_height);
            // The U plane starts right after Y and has a quarter of its area; for 640x480 it
            // starts at 307200 and is 320x240.
            resizePlane(src, src_ySize, src_width >> 1, src_height >> 1, dst, dst_ySize, dst_width >> 1, dst_height >> 1);
            // V follows U at ySize + ySize/4, which is 384000 for 640x480.
            resizePlane(src, src_ySize + (src_ySize >> 2), src_width >> 1, src_height >> 1, dst, dst_ySize + (dst_ySize >> 2), dst_width >> 1, dst_height >> 1);
        }

        private static void resizePlane(byte[] src, int src_offset, int sw, int sh, byte[] dst, int dst_offset, int dw, int dh)
        {
            for (int y = 0; y < dh; y++)
            {
                // Multiplying before dividing picks the source row without losing precision; for
                // sh=480, dh=240 and y=3 it picks row 6.
                int src_row = src_offset + (y * sh / dh) * sw;
                int dst_row = dst_offset + y * dw;
                for (int x = 0; x < dw; x++)
                {
                    // The source column is x*sw/dw; for sw=640, dw=320 and x=5 it is column 10.
                    dst[dst_row + x] = src[src_row + x * sw / dw];
                }
            }
        }

        //I420转为Format24bppRgb位图的像素（B,G,R，每行补齐到4字节），BT.601
        public static void YUV2RGB24_FFmpeg(IntPtr yuv, IntPtr rgb, int width, int height)
        {
            int ySize = width * height;
            int cw = width >> 1;
            // Rounds 3*width up to a multiple of 4; width 5 gives 15, which becomes 16 bytes per
            // row.
            int stride = (width * 3 + 3) & ~3;
            byte[] yuvData = new byte[ySize + 2 * (cw * (height >> 1))];
            byte[] rgbData = new byte[stride * height];
            Marshal.Copy(yuv, yuvData, 0, yuvData.Length);
            int uOffset = ySize;
            int vOffset = ySize + cw * (height >> 1);
            for (int y = 0; y < height; y++)
            {
                int cRow = (y >> 1) * cw;
                for (int x = 0; x < width; x++)
                {
                    // Studio-range offsets with coefficients scaled by 256; white Y=235 gives
                    // c=219 and (298*219+128)>>8 = 255.
                    int c = yuvData[y * width + x] - 16;
                    int d = yuvData[uOffset + cRow + (x >> 1)] - 128;
                    int e = yuvData[vOffset + cRow + (x >> 1)] - 128;
                    int p = y * stride + x * 3;
                    // Byte p is blue, p+1 green and p+2 red.
                    rgbData[p] = clamp((298 * c + 516 * d + 128) >> 8);
                    rgbData[p + 1] = clamp((298 * c - 100 * d - 208 * e + 128) >> 8);
                    rgbData[p + 2] = clamp((298 * c + 409 * e + 128) >> 8);
                }
            }
            Marshal.Copy(rgbData, 0, rgb, rgbData.Length);
        }

        private static byte clamp(int v)
        {
            return (byte)(v < 0 ? 0 : (v > 255 ? 255 : v));
        }
    }
}
