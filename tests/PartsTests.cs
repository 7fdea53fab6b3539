/*
 * Unit tests for parts the scene controls use alone: the YUV frame ring cache, YUV to RGB
 * conversion and YUV resizing through MediaAPI_FFmpeg, copying and creating VA core rule objects,
 * rule ID decoding and the graph ID manager. Each test builds its own objects, so none of them
 * touches the shared scene manager. toRgb is the only shared helper. It wraps the native converter
 * in a locked bitmap so the tests can assert on plain byte arrays.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using BIMS_DataCache.IYUVCache;
using BIMS_FormControlLibrary.CustomGraphs;
using BIMS_GlobalSTR;
using BIMS_MediaAPI;
using Xunit;

namespace BIMS_SceneControls.Tests
{
    public class PartsTests
    {
        [Fact]
        public void Cache_RingKeepsNewestFrame_AndRefusesOtherSizes()
        {
            CIYUVCache cache = new CIYUVCache();
            byte[] buf = new byte[6];
            // Before YUVCache_Init the cache reports no data and rejects inserts with -1.
            Assert.False(cache.YUVCache_GetLastData(buf, 6));
            Assert.Equal(-1, cache.YUVCache_Insert(new byte[6], 6, 2, 2));

            // Two slots of 6 bytes each, the size of a 2x2 I420 frame (4 Y + 1 U + 1 V).
            Assert.True(cache.YUVCache_Init(2, 6, 2, 2));
            Assert.False(cache.YUVCache_GetLastData(buf, 6));
            // Insert returns the slot it wrote. With two slots the index wraps 0, 1, 0, so the
            // third frame overwrites the first.
            Assert.Equal(0, cache.YUVCache_Insert(new byte[] { 1, 1, 1, 1, 1, 1 }, 6, 2, 2));
            Assert.Equal(1, cache.YUVCache_Insert(new byte[] { 2, 2, 2, 2, 2, 2 }, 6, 2, 2));
            Assert.Equal(0, cache.YUVCache_Insert(new byte[] { 3, 3, 3, 3, 3, 3 }, 6, 2, 2));
            // Both reads succeed, so GetLastData does not consume the frame. It returns the newest
            // insert, whose bytes are 3.
            Assert.True(cache.YUVCache_GetLastData(buf, 6));
            Assert.True(cache.YUVCache_GetLastData(buf, 6));
            Assert.Equal(3, buf[5]);

            // A 4x4 frame (24 bytes) is refused while the cache is sized for 2x2. A second Init
            // cannot resize it either; only Close followed by Init does.
            Assert.Equal(-1, cache.YUVCache_Insert(new byte[24], 24, 4, 4));
            Assert.False(cache.YUVCache_Init(2, 24, 4, 4));
            Assert.True(cache.YUVCache_Close());
            Assert.False(cache.IsInit);
            Assert.True(cache.YUVCache_Init(2, 24, 4, 4));
            Assert.Equal(4, cache.YuvWidth);
            // After Close and Init the read fails: no frame has been inserted since, and 6 bytes
            // no longer match the 24-byte slot size.
            Assert.False(cache.YUVCache_GetLastData(buf, 6));
        }

        /// <summary>
        /// Converts an I420 buffer to 24bpp through a locked bitmap and returns the raw rows,
        /// stride padding included. The YUV array is pinned only for the native call. The pixels
        /// are copied out before UnlockBits because Scan0 is valid only while the bits are locked.
        /// </summary>
        static byte[] toRgb(byte[] yuv, int w, int h)
        {
            using (Bitmap bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb))
            {
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, bmp.PixelFormat);
                GCHandle hYuv = GCHandle.Alloc(yuv, GCHandleType.Pinned);
                MediaAPI_FFmpeg.YUV2RGB24_FFmpeg(hYuv.AddrOfPinnedObject(), data.Scan0, w, h);
                hYuv.Free();
                byte[] rgb = new byte[data.Stride * h];
                Marshal.Copy(data.Scan0, rgb, 0, rgb.Length);
                bmp.UnlockBits(data);
                return rgb;
            }
        }

        [Fact]
        public void YUV2RGB_GivesBGRBytes_InPaddedRows()
        {
            //红：Y81 U90 V240；宽6，每行18字节补齐到20
            byte[] rgb = toRgb(TestHelper.I420(6, 2, 81, 90, 240), 6, 2);
            // A row takes Stride bytes: 6 pixels * 3 = 18, padded to 20, so 2 rows give 40.
            Assert.Equal(40, rgb.Length);
            // Pixel 5 of row 1 starts at 20 + 15 = 35. Its bytes run B, G, R, so red shows in the
            // third one.
            int last = 20 + 5 * 3;
            Assert.InRange(rgb[last], 0, 5);
            Assert.InRange(rgb[last + 1], 0, 5);
            Assert.InRange(rgb[last + 2], 250, 255);

            //左半白（Y235）右半黑（Y16），色度中性
            byte[] yuv = TestHelper.I420(4, 2, 16, 128, 128);
            // In a 4-wide plane, indices 0,1 and 4,5 are the first two columns of rows 0 and 1.
            yuv[0] = yuv[1] = yuv[4] = yuv[5] = 235;
            rgb = toRgb(yuv, 4, 2);
            // Row 1 starts at 12 (4 * 3 bytes, no padding needed) and holds two white pixels, then
            // two black ones.
            Assert.Equal(new byte[] { 255, 255, 255, 255, 255, 255, 0, 0, 0, 0, 0, 0 }, new ArraySegment<byte>(rgb, 12, 12));
        }

        [Fact]
        public void YUVResize_ScalesEachPlane()
        {
            //4x2：左两列Y10、右两列Y20；U平面[1,2]，V平面[3,4]
            byte[] src = { 10, 10, 20, 20, 10, 10, 20, 20, 1, 2, 3, 4 };
            // An 8x4 I420 frame needs 32 Y + 8 U + 8 V = 48 bytes.
            byte[] dst = new byte[8 * 4 * 3 / 2];
            MediaAPI_FFmpeg.YUVResize(src, 4, 2, dst, 8, 4);
            // Bytes 24..31 are the last Y row, where each source column appears twice.
            Assert.Equal(new byte[] { 10, 10, 10, 10, 20, 20, 20, 20 }, new ArraySegment<byte>(dst, 24, 8));
            // The 2x1 U plane becomes 4x2 at offset 32, and the V plane follows at 40. Each chroma
            // value fills a 2x2 block.
            Assert.Equal(new byte[] { 1, 1, 2, 2, 1, 1, 2, 2 }, new ArraySegment<byte>(dst, 32, 8));
            Assert.Equal(new byte[] { 3, 3, 4, 4, 3, 3, 4, 4 }, new ArraySegment<byte>(dst, 40, 8));
        }

        [Fact]
        public void RuleCopy_IsDeep_AndKeepsType()
        {
            GSTR_VACoreRuleItemsPlaced rule = new GSTR_VACoreRuleItemsPlaced() { RuleID = 3, EmployeeId = "E1", RectId = 3 };
            rule.GraphPoints = new[] { new PointF(0.1f, 0.2f) };
            rule.ItemsParams[1].Type = 2;
            rule.ItemsParams[1].TypeName = "打印机";
            // CopyVACoreRuleObject returns the base type, so the copy is cast back. The asserts
            // run after the original is changed, showing that the copy keeps its own ItemsParams
            // entries and GraphPoints array.
            GSTR_VACoreRuleItemsPlaced copy = (GSTR_VACoreRuleItemsPlaced)GSTR_VACoreDataHelper.CopyVACoreRuleObject(rule);
            rule.ItemsParams[1].Type = 0;
            rule.GraphPoints[0] = PointF.Empty;
            Assert.Equal(3, copy.RuleID);
            Assert.Equal("E1", copy.EmployeeId);
            Assert.Equal(2, copy.ItemsParams[1].Type);
            Assert.Equal("打印机", copy.ItemsParams[1].TypeName);
            Assert.Equal(new PointF(0.1f, 0.2f), copy.GraphPoints[0]);

            GSTR_VACoreRuleHARFS harfs = (GSTR_VACoreRuleHARFS)GSTR_VACoreDataHelper.CreateVACoreRuleObject(GSTR_eVACoreRuleType.bHARFS);
            // The factory creates a HARFS rule with smilePra 0.4, and a copy keeps a changed
            // value.
            Assert.Equal(0.4f, harfs.smilePra);
            harfs.smilePra = 0.7f;
            Assert.Equal(0.7f, ((GSTR_VACoreRuleHARFS)GSTR_VACoreDataHelper.CopyVACoreRuleObject(harfs)).smilePra);
            // The factory returns null for bNULL.
            Assert.Null(GSTR_VACoreDataHelper.CreateVACoreRuleObject(GSTR_eVACoreRuleType.bNULL));
        }

        [Fact]
        public void DecodeRuleID_AddsCountsOfEarlierSlots()
        {
            // One count per rule type slot.
            int[] nums = { 2, 5, 0, 0, 0, 0, 0 };
            Assert.Equal(1, GSTR_VACoreDataHelper.DecodeRuleID(GSTR_eVACoreRuleType.bHARFS, 1, nums));
            // By these expectations, bHARFS index 1 decodes to 1 with no offset, while
            // bItemsPlaced index 1 decodes to nums[0] + 1 = 3.
            Assert.Equal(3, GSTR_VACoreDataHelper.DecodeRuleID(GSTR_eVACoreRuleType.bItemsPlaced, 1, nums));
        }

        [Fact]
        public void GraphManager_GivesLowestFreeID_UpToMaximum()
        {
            CustomGGraphsManager manager = new CustomGGraphsManager();
            // An empty manager offers ID 0, the lowest free one.
            Assert.Equal(0, manager.GetFreeGGraphID());
            Assert.True(manager.AddGGrapph(0, new CustomGGraphObject()));
            Assert.True(manager.AddGGrapph(1, new CustomGGraphObject()));
            // An ID that is already in use is refused.
            Assert.False(manager.AddGGrapph(1, new CustomGGraphObject()));
            Assert.True(manager.SetActiveGGraph(0, true));
            Assert.True(manager.RemoveGGraph(0));
            // Removing the active graph resets ActiveGGraphID to -1, and its ID becomes the lowest
            // free one again.
            Assert.Equal(-1, manager.ActiveGGraphID);
            Assert.Equal(0, manager.GetFreeGGraphID());
            // Update works only on an ID that exists.
            Assert.False(manager.UpdateGGrapph(0, new CustomGGraphObject()));

            // Fills every ID. Re-adding 1 returns false inside the loop, but every slot still ends
            // up taken.
            for (int i = 0; i < CustomGGraphsManager.MaxGGraphNum; i++) manager.AddGGrapph(i, new CustomGGraphObject());
            Assert.Equal(-1, manager.GetFreeGGraphID());
            // MaxGGraphNum itself lies outside the valid ID range.
            Assert.False(manager.IsFreeGGraphID(CustomGGraphsManager.MaxGGraphNum));
        }
    }
}
