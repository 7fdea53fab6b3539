/*
 * Defines the graph kinds and states, conversions between graph kinds and their Chinese display
 * names, and the graph object itself. A graph object keeps its points normalized to 0~1 and maps
 * them onto any rectangle only when drawing. A rectangle is drawn from two opposite corners in any
 * order. A polygon is drawn open while it is being drawn and closed once completed.
 */
using System.Collections.Generic;
using System.Drawing;

namespace BIMS_FormControlLibrary.CustomGraphs
{
    //图形类型
    public enum eCustomGraphDrawType
    {
        bNULL = 0,
        bRectangle = 1,     //矩形
        bPolygon = 2        //多边形
    }

    //图形状态
    public enum eCustomGraphStatus
    {
        bDrawing = 0,       //绘制中
        bCompleted = 1      //已完成
    }

    public static class CustomGraphsHelper
    {
        /// <summary>
        /// Unknown kinds give an empty string, and ChineseTransToGraphType maps that back to bNULL,
        /// so the two conversions round-trip.
        /// </summary>
        public static string GraphTypeTransToChinese(eCustomGraphDrawType _type)
        {
            switch (_type)
            {
                case eCustomGraphDrawType.bRectangle:
                    return "矩形";
                case eCustomGraphDrawType.bPolygon:
                    return "多边形";
                default:
                    return "";
            }
        }

        public static eCustomGraphDrawType ChineseTransToGraphType(string _text)
        {
            switch (_text)
            {
                case "矩形":
                    return eCustomGraphDrawType.bRectangle;
                case "多边形":
                    return eCustomGraphDrawType.bPolygon;
                default:
                    return eCustomGraphDrawType.bNULL;
            }
        }
    }

    /// <summary>
    /// 规则图形：点以视频画面为基准（0~1），与控件的像素大小无关；矩形为两个对角点
    /// </summary>
    public class CustomGGraphObject
    {
        /// <summary>
        /// The defaults describe an empty graph with no kind, which StartRuleGraphDraw refuses to
        /// start.
        /// </summary>
        public eCustomGraphDrawType GraphType = eCustomGraphDrawType.bNULL;
        public eCustomGraphStatus GraphStatus = eCustomGraphStatus.bDrawing;
        public List<PointF> Points = new List<PointF>();

        public CustomGGraphObject()
        {
        }

        public CustomGGraphObject(CustomGGraphObject _other)
        {
            GraphType = _other.GraphType;
            GraphStatus = _other.GraphStatus;
            // The point list is copied, and PointF is a value type, so editing the copy's points
            // never changes the source.
            Points = new List<PointF>(_other.Points);
        }

        //映射到绘图区域后绘制
        public void Draw(Graphics _gh, Pen _pen, RectangleF _rect)
        {
            PointF[] pts = new PointF[Points.Count];
            for (int i = 0; i < pts.Length; i++)
            {
                // Maps each normalized point into the rectangle. With a rectangle at X 0 and width
                // 640, X 0.25 becomes 160.
                pts[i] = new PointF(_rect.X + Points[i].X * _rect.Width, _rect.Y + Points[i].Y * _rect.Height);
            }
            if (GraphType == eCustomGraphDrawType.bRectangle && pts.Length == 2)
            {
                // Using the minimum and absolute values lets the two corners be in any order. A
                // rectangle with a point count other than 2 is not drawn.
                _gh.DrawRectangle(_pen, System.Math.Min(pts[0].X, pts[1].X), System.Math.Min(pts[0].Y, pts[1].Y),
                    System.Math.Abs(pts[1].X - pts[0].X), System.Math.Abs(pts[1].Y - pts[0].Y));
            }
            else if (GraphType == eCustomGraphDrawType.bPolygon && pts.Length > 1)
            {
                // A completed polygon is closed back to its first vertex. While drawing, it is an
                // open line, and it needs at least two points to draw anything.
                if (GraphStatus == eCustomGraphStatus.bCompleted)
                    _gh.DrawPolygon(_pen, pts);
                else
                    _gh.DrawLines(_pen, pts);
            }
        }
    }
}
