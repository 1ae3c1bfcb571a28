// Stand-in for the Tapjoy SDK's TJPlacement: a named placement that never has content.
namespace TapjoyUnity
{
    public class TJPlacement
    {
        private readonly string name;

        public TJPlacement(string aName) { name = aName; }

        public string GetName() { return name; }

        public bool IsContentReady() { return false; }
    }
}
