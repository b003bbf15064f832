// Stand-in for the native ad SDK's load error.
namespace com.lorroza.sdk
{
    /// <summary>
    /// Why a load failed; like a Java enum constant it answers name().
    /// </summary>
    public class AMError
    {
        public static readonly AMError NOT_INITIALIZED = new AMError("NOT_INITIALIZED");

        private readonly string errorName;

        private AMError(string errorName)
        {
            this.errorName = errorName;
        }

        public string name()
        {
            return errorName;
        }

        public override string ToString()
        {
            return errorName;
        }
    }
}
