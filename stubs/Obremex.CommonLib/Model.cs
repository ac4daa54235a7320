// Stand-in for the maker's shared library (Obremex.CommonLib.Model): a name and value pair for
// list bindings.
namespace Obremex.CommonLib.Model
{
    public class Dictionary
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
