/*
 * Hands out one lazily built T per context: GetInstance reads a ContextValue slot and, on the
 * first read there, creates a new T and stores it so that later reads reuse it.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.MyServices.Internal;

namespace CymeFen.FxUtility.My
{
    sealed partial class MyProject
    {
        [global::System.Runtime.InteropServices.ComVisible(false)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        internal sealed class ThreadSafeObjectProvider<T> where T : new()
        {
            internal T GetInstance
            {
                [global::System.Diagnostics.DebuggerHidden()]
                get
                {
                    var Value = m_Context.Value;
                    // An empty slot means no instance exists yet for the current context.
                    if (Value == null)
                    {
                        Value = new T();
                        m_Context.Value = Value;
                    }
                    return Value;
                }
            }

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerHidden()]
            public ThreadSafeObjectProvider()
                : base()
            {
                m_Context = new ContextValue<T>();
            }

            /// <summary>
            /// Set once in the constructor, so every provider owns a separate slot.
            /// </summary>
            private readonly ContextValue<T> m_Context;
        }
    }
}
