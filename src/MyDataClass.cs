/*
 * Holds one string message, read and written through MSG.
 */
namespace hybridTest
{
    public class MyDataClass
    {
        private string message;
        public string MSG
        {
            get { return message; }
            set { message = value; }
        }
    }
}
