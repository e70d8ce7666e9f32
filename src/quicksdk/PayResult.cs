/*
 * Plain holder for a payment's orderId, cpOrderId and extraParam strings.
 */
namespace quicksdk
{

    public class PayResult
    {
        public string orderId;
        public string cpOrderId;
        public string extraParam;
    }
}
