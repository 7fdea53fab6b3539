/*
 * Defines the analysis rule types, an abstract rule that holds IDs and graph vertices, and two
 * concrete rules with their own fields. Copy is virtual: each override copies the base fields
 * first, then its own fields only when the source is the same type. The empty result and parameter
 * base classes are used as the element types of the rule and parameter lists.
 */
using System;
using System.Drawing;

namespace BIMS_GlobalSTR
{
    /// <summary>
    /// 视频分析规则类型
    /// </summary>
    public enum GSTR_eVACoreRuleType
    {
        bNULL = 0,          //无
        bHARFS = 1,         //人体行为分析规则
        bItemsPlaced = 2    //物品摆放分析规则
    }

    /// <summary>
    /// 视频分析规则（基类）：编号与规则图形；图形的点以视频画面为基准（0~1）
    /// </summary>
    public abstract class GSTR_VACoreRuleModel
    {
        /// <summary>
        /// Each subclass returns a fixed type, which CopyVACoreRuleObject uses to create a copy of
        /// the same class.
        /// </summary>
        public abstract GSTR_eVACoreRuleType RuleType { get; }

        public int RuleID = -1;             //规则编号
        public int RuleTempID = -1;         //规则临时编号
        public int GraphType = 0;           //规则图形类型
        /// <summary>
        /// Starts as an empty array rather than null, so Copy can always clone it.
        /// </summary>
        public PointF[] GraphPoints = new PointF[0];   //规则图形顶点

        //复制规则（含子类字段）
        public virtual void Copy(GSTR_VACoreRuleModel _other)
        {
            RuleID = _other.RuleID;
            RuleTempID = _other.RuleTempID;
            GraphType = _other.GraphType;
            // Cloning gives a separate array, and PointF is a value type, so the copy shares no
            // vertex data with the source.
            GraphPoints = (PointF[])_other.GraphPoints.Clone();
        }
    }

    /// <summary>
    /// 人体行为分析规则
    /// </summary>
    public class GSTR_VACoreRuleHARFS : GSTR_VACoreRuleModel
    {
        public override GSTR_eVACoreRuleType RuleType { get { return GSTR_eVACoreRuleType.bHARFS; } }

        public float smilePra = 0.4f;       //微笑置信度

        public override void Copy(GSTR_VACoreRuleModel _other)
        {
            base.Copy(_other);
            // With a source of another rule type, only the base fields are copied, and smilePra
            // keeps its current value.
            GSTR_VACoreRuleHARFS _rule = _other as GSTR_VACoreRuleHARFS;
            if (null != _rule)
            {
                smilePra = _rule.smilePra;
            }
        }
    }

    /// <summary>
    /// 物品摆放规则中的一个物品
    /// </summary>
    public class GSTR_ItemsParam
    {
        public int Type = -1;               //物品类型（-1：未设置）
        public string TypeName = "";        //物品名称
    }

    /// <summary>
    /// 物品摆放分析规则
    /// </summary>
    public class GSTR_VACoreRuleItemsPlaced : GSTR_VACoreRuleModel
    {
        public const int MaxItemsNum = 10;  //每条规则的最大物品数

        public override GSTR_eVACoreRuleType RuleType { get { return GSTR_eVACoreRuleType.bItemsPlaced; } }

        public string EmployeeId = "";
        public string EmployeeName = "";
        public string SourceId = "";
        public int RectId = -1;
        /// <summary>
        /// Each rule gets its own array of 10 separate item objects, so copies never share items.
        /// </summary>
        public GSTR_ItemsParam[] ItemsParams = newItemsParams();

        /// <summary>
        /// Every slot is filled, so ItemsParams never holds null entries.
        /// </summary>
        private static GSTR_ItemsParam[] newItemsParams()
        {
            GSTR_ItemsParam[] _params = new GSTR_ItemsParam[MaxItemsNum];
            for (int i = 0; i < MaxItemsNum; i++)
            {
                _params[i] = new GSTR_ItemsParam();
            }
            return _params;
        }

        public override void Copy(GSTR_VACoreRuleModel _other)
        {
            base.Copy(_other);
            GSTR_VACoreRuleItemsPlaced _rule = _other as GSTR_VACoreRuleItemsPlaced;
            if (null != _rule)
            {
                EmployeeId = _rule.EmployeeId;
                EmployeeName = _rule.EmployeeName;
                SourceId = _rule.SourceId;
                RectId = _rule.RectId;
                // Values are copied into this rule's existing item objects, so the array and its
                // objects stay owned by this rule.
                for (int i = 0; i < MaxItemsNum; i++)
                {
                    ItemsParams[i].Type = _rule.ItemsParams[i].Type;
                    ItemsParams[i].TypeName = _rule.ItemsParams[i].TypeName;
                }
            }
        }
    }

    /// <summary>
    /// 视频分析结果（基类）
    /// </summary>
    public class GSTR_VACoreResultModel
    {
    }

    /// <summary>
    /// 人体行为分析结果
    /// </summary>
    public class GSTR_VACoreResultHARFS : GSTR_VACoreResultModel
    {
        /// <summary>
        /// Every score starts at 0.
        /// </summary>
        public int iSmileScore = 0;
        public int iHandupScore = 0;
        public int iTurnScore = 0;
        public int iWaveScore = 0;
        public int iNodScore = 0;
    }

    /// <summary>
    /// 视频分析参数（基类）
    /// </summary>
    public class GSTR_VACoreParamModel
    {
    }
}
