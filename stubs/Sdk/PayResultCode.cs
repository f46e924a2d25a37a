// Stand-in for the Aldenia payment SDK's result codes of a billing request.
namespace Aldenia.SDK.Payment
{
    public static class PayResultCode
    {
        public const int SUCCESS = 1;
        public const int FAILED = 2;
        public const int CANCELLED = 3;
    }
}
