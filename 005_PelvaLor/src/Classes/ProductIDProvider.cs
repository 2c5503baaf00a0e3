namespace PelvaLor.Classes
{
    /// <summary>
    /// Product IDs each application must present to AuthProvider.Initialize. The values are also
    /// hashed into stored authorizations, so changing one rejects callers using the old ID and
    /// invalidates existing authorizations.
    /// </summary>
    static class ProductIDProvider
    {
        /// <summary>
        /// The product id for the specified application is returned based on the app param.
        /// </summary>
        /// <param name="app">The Zalvovia application to retrieve the product id for.</param>
        /// <returns>
        ///<para>Returns a value of <strong>no value</strong> for unknown applications</para>
        /// <para><strong>Contract Application</strong> Pid = "HuWIMm2bX3GMJZt"</para>
        /// <para><strong>Equipment Application</strong> Pid = "0aSs8Jb7Uen1fJn"</para>
        /// <para><strong>Hospitality Application</strong> Pid = "CeM9XNxBTbqeoOr"</para>
        /// <para><strong>Property Application</strong> Pid = "3Ybyfyc0OCnzfkS"</para>
        /// <para><strong>Relations Application</strong> Pid = "8kQSTPDd1Vl92KK"</para>
        /// <para><strong>Storage Application</strong> Pid = "m0NTqpIhEnp7hly"</para>
        /// <para><strong>Vehicle Application</strong> Pid = "z6Ss9ITXGp0zlVA"</para>
        /// </returns>
        internal static string GetAppID(ZalvoviaApp app)
        {
            // None and any value outside the enum return "".
            string appIDString = "";
            switch (app)
            {
                case ZalvoviaApp.None:
                    appIDString = "";
                    break;

                case ZalvoviaApp.Contract:
                    appIDString = "HuWIMm2bX3GMJZt";
                    break;

                case ZalvoviaApp.Equipment:
                    appIDString = "0aSs8Jb7Uen1fJn";
                    break;

                case ZalvoviaApp.Hospitality:
                    appIDString = "CeM9XNxBTbqeoOr";
                    break;

                case ZalvoviaApp.Property:
                    appIDString = "3Ybyfyc0OCnzfkS";
                    break;

                case ZalvoviaApp.Relations:
                    appIDString = "8kQSTPDd1Vl92KK";
                    break;

                case ZalvoviaApp.Storage:
                    appIDString = "m0NTqpIhEnp7hly";
                    break;

                case ZalvoviaApp.Vehicle:
                    appIDString = "z6Ss9ITXGp0zlVA";
                    break;
            }
            return appIDString;
        }
    }
}
