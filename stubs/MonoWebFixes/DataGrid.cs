// MonoWebFixes.DataGrid: a fix for the web host that stands in for IIS. Mono's System.Web DataGrid saves its control
// style (BorderColor, set in code as ModuleEdit and CommonPagesEdit do) in view-state slot 9, but on postback casts
// slot 9 to object[] (InvalidCastException) and loads slot 8 into the style. This DataGrid keeps the style out of
// those slots and loads it itself. Web.config maps every asp:DataGrid to it (pages/tagMapping); off Mono it changes nothing.
using System;
using System.Web.UI;

namespace MonoWebFixes
{
    public class DataGrid : System.Web.UI.WebControls.DataGrid
    {
        private static readonly bool OnMono = Type.GetType("Mono.Runtime") != null;

        protected override object SaveViewState()
        {
            object[] state = base.SaveViewState() as object[];
            if (!OnMono || state == null || state.Length < 10 || state[9] == null)
                return state;
            object style = state[9];
            state[9] = null;
            return new Pair(state, style);
        }

        protected override void LoadViewState(object savedState)
        {
            Pair pair = savedState as Pair;
            if (pair == null)
            {
                base.LoadViewState(savedState);
                return;
            }
            base.LoadViewState(pair.First);
            ((IStateManager)ControlStyle).LoadViewState(pair.Second);
        }
    }
}
