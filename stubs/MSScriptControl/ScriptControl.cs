// Stand-in for the Windows script control (MSScriptControl, a COM component that Mono lacks): the
// members this program calls, with JavaScript run by Jint.
using Jint;

namespace MSScriptControl
{
    public interface ScriptControl
    {
        bool UseSafeSubset { get; set; }
        string Language { get; set; }
        void AddCode(string code);
        object Run(string procedureName, ref object[] parameters);
    }

    /// <summary>
    /// Scripts added with AddCode share one engine; Run calls one of their global functions. Jint
    /// reaches no host objects, which is what the safe subset asks for.
    /// </summary>
    public class ScriptControlClass : ScriptControl
    {
        private readonly Engine engine = new Engine();

        public bool UseSafeSubset { get; set; }
        public string Language { get; set; }

        public void AddCode(string code)
        {
            engine.Execute(code);
        }

        public object Run(string procedureName, ref object[] parameters)
        {
            return engine.Invoke(procedureName, parameters).ToObject();
        }
    }
}
