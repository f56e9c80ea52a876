using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace CymeFen.FxUtility.My
{
    sealed partial class MyProject
    {
        /// <summary>
        /// Class used to define the properties available in the My Namespace for the WebServices.
        /// </summary>
        [MyGroupCollection("System.Web.Services.Protocols.SoapHttpClientProtocol", "Create__Instance__", "Dispose__Instance__", "")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        internal sealed class MyWebServices
        {
            /// <summary>
            /// Returns the status of the specified class.
            /// </summary>
            /// <returns>True if the object is equal to the current object instance</returns>
            /// <remarks>Not used for My Web Service classes.</remarks>
            [global::System.Diagnostics.DebuggerHiddenAttribute(), global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override bool Equals(object o)
            {
                // GetObjectValue boxes a copy of a value-type argument, and the comparison is
                // still the reference equality inherited from object.
                return base.Equals(RuntimeHelpers.GetObjectValue(o));
            }

            /// <summary>
            /// Returns a hash code value for the object.
            /// </summary>
            /// <returns>Returns the hash code of the specified object.</returns>
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never), global::System.Diagnostics.DebuggerHiddenAttribute()]
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// Returns then type of the specified class.
            /// </summary>
            /// <returns>The class type.</returns>
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never), global::System.Diagnostics.DebuggerHiddenAttribute()]
            internal new System.Type GetType()
            {
                // This hides object.GetType only when called through a MyWebServices reference;
                // through an object reference the runtime type is returned as usual.
                return typeof(MyProject.MyWebServices);
            }

            /// <summary>
            /// Returns a String that represents the current object.
            /// </summary>
            /// <returns>Returns a String that represents the current object.</returns>
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never), global::System.Diagnostics.DebuggerHiddenAttribute()]
            public override string ToString()
            {
                return base.ToString();
            }

            /*********   
             * The methods below are used to create and release Web Service instances when needed.
             */
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            private static T Create__Instance__<T>(T instance) where T : new()
            {
                // The cast lets a generic T be tested for null. An existing instance is reused and
                // a new one is built only when the field is empty; for a value-type T the boxed
                // value is never null, so the argument always comes back.
                if ((object)instance == null)
                    return new T();
                else
                    return instance;
            }

            /// <summary>
            /// Both this method and Create__Instance__ are named by string in the MyGroupCollection
            /// attribute, so renaming either breaks that link.
            /// </summary>
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            private void Dispose__Instance__<T>(ref T instance)
            {
                // This only clears the reference, and Dispose is never called on the instance.
                instance = default(T);
            }

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never), global::System.Diagnostics.DebuggerHiddenAttribute()]
            public MyWebServices()
            {
            }
        }
    }
}
