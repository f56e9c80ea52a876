#pragma warning disable 1591

namespace CymeFen.FxUtility.My {
    
    
    /// <summary>
    /// Class that supports the My.Application object.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal class MyApplication : global::Microsoft.VisualBasic.ApplicationServices.ApplicationBase {
    }
}

#pragma warning restore 1591
