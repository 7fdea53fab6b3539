/*
 * Copies a rule's graph type and points into a drawing-control graph and back, converting between
 * the two enums by their integer values.
 */
using System.Collections.Generic;
using System.Drawing;

using BIMS_GlobalSTR;
using BIMS_FormControlLibrary.CustomGraphs;

namespace BIMS_RuntimeHelper
{
    public static class RuntimeHelper
    {
        //规则的图形 -> 绘图图形
        public static void VARuleTransToGGraph(GSTR_VACoreRuleModel _rule, CustomGGraphObject _ggraph)
        {
            _ggraph.GraphType = (eCustomGraphDrawType)_rule.GraphType;
            // Graphs built from a rule are always marked completed.
            _ggraph.GraphStatus = eCustomGraphStatus.bCompleted;
            // A new list, so edits to the graph's points do not change the rule's array.
            _ggraph.Points = new List<PointF>(_rule.GraphPoints);
        }

        //绘图图形 -> 规则的图形
        public static void GGraphTransToVARule(GSTR_VACoreRuleModel _rule, CustomGGraphObject _ggraph)
        {
            _rule.GraphType = (int)_ggraph.GraphType;
            // ToArray gives the rule its own array, so later drawing does not change it.
            _rule.GraphPoints = _ggraph.Points.ToArray();
        }
    }
}
