namespace PelvaLor
{
    public static class ZalvoviaApplication
    {
        /// <summary>
        /// Gets the registry folder value for the requested application.
        /// </summary>
        /// <param name="app">The enumerated application identifier.</param>
        /// <returns>The name of the registry value for the appllication.</returns>
        internal static string GetRegVName(ZalvoviaApp app)
        {
            // The name is both the AppData folder and the key under HKEY_CURRENT_USER\Software.
            // Renaming it orphans the stored authorization, the log and the reference number, and
            // Professional would then downgrade.
            string appName = "";
            switch (app)
            {
                // Contract App
                case ZalvoviaApp.Contract:
                    appName = "Zalvovia Contract Management";
                    break;

                // Equipment App
                case ZalvoviaApp.Equipment:
                    appName = "Zalvovia Equipment Hire";
                    break;

                // Hospitaliity App
                case ZalvoviaApp.Hospitality:
                    appName = "Zalvovia Hospitality";
                    break;

                // Property App
                case ZalvoviaApp.Property:
                    appName = "Zalvovia Property Management";
                    break;

                //Relations App
                case ZalvoviaApp.Relations:
                    appName = "Zalvovia Relations";
                    break;

                //Storage App
                case ZalvoviaApp.Storage:
                    appName = "Zalvovia Self Storage";
                    break;

                //Vehicle App
                case ZalvoviaApp.Vehicle:
                    appName = "Zalvovia Vehicle Hire";
                    break;

                // None and unknown values give an empty name.
                default:
                    appName = "";
                    break;
            }

            return appName;
        }
    }
}
