// Stand-in for the Facebook SDK's payment dialog, a payment service that is not rebuilt: every payment comes back
// cancelled. MenuBase stands for the SDK example's base class, drawn by the immediate GUI.
namespace Facebook.Unity
{
    public interface IResult
    {
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IPayResult : IResult { }

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public static class FB
    {
        public static class Canvas
        {
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null,
                string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null)
            {
                // Answers through the callback at once and shows nothing, where the SDK opens
                // Facebook's payment dialog and answers only after it closes.
                callback?.Invoke(new PayResult { RawResult = "{\"product\":\"" + product + "\",\"cancelled\":true}" });
            }
        }

        class PayResult : IPayResult
        {
            public bool Cancelled { get { return true; } }
            public string RawResult { get; set; }
        }
    }
}

namespace Facebook.Unity.Example
{
    using UnityEngine;

    public abstract class MenuBase : MonoBehaviour
    {
        public string LastResponse { get; private set; }

        protected abstract void GetGui();

        void OnGUI() { GetGui(); }

        protected void LabelAndTextField(string label, ref string text)
        {
            GUILayout.Label(label);
            text = GUILayout.TextField(text);
        }

        protected bool Button(string label) { return GUILayout.Button(label); }

        protected void HandleResult(IResult result)
        {
            LastResponse = (result.Cancelled ? "Cancelled Response: " : "Success Response: ") + result.RawResult;
            Debug.Log(LastResponse);
        }
    }
}
