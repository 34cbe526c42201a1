/*
 * Holds the splash image path and grid width in one shared instance, created on the first call to
 * Instance and returned on every later call.
 */
namespace CalabashDialogV2.Model
{
    public class SplashViewModel
    {
        static SplashViewModel _instance;

        public int ImageGridWidth { get; set; }

        public string ImagePath { get; set; }

        public static SplashViewModel Instance()
        {
            if (_instance == null)
            {
                _instance = new SplashViewModel();
            }
            return _instance;
        }
    }
}
