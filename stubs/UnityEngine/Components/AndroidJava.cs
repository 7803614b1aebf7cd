// Stand-in for the Unity engine's AndroidJavaObject and AndroidJavaClass: the phone's Java side of the game's SDK (payment, exit, more games).
namespace UnityEngine
{
    // Every call is logged. "pay" is answered as the phone answers when nothing is paid: the SDK calls the
    // "Pay" object's PayFailed with the same item index. Calls that return a value return the type's default
    // (false / 0 / null): no SDK exit dialog, no "more games" button, no channel id, no disclaimer text.
    public class AndroidJavaObject
    {
        readonly string _name;

        // The callback the phone sends for "pay": PayFailed, as when nothing is paid. Only a test sets it to
        // PaySuccess (the start and the game never do).
        public static string PayAnswer = "PayFailed";

        internal AndroidJavaObject(string name)
        {
            _name = name;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject " + _name + "." + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "pay")
            {
                GameObject pay = GameObject.Find("Pay");
                if (pay != null)
                    pay.SendMessage(PayAnswer, args.Length > 0 ? args[0] : null);
                else
                    Debug.LogError("UnitySendMessage: object Pay not found");
            }
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject " + _name + "." + methodName + "(" + string.Join(", ", args) + ")");
            return default(T);
        }

        // A static field holding a Java object (such as UnityPlayer.currentActivity) gives that object.
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(_name + "." + fieldName);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
