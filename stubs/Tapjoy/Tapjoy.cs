// Stand-in for the Tapjoy SDK's static Tapjoy class: no offer wall or currency here, so balance requests never answer.
namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public static void GetCurrencyBalance() { }

        public static void SpendCurrency(int amount) { }
    }
}
