/*
 * Exposes booking auto-allocation to COM clients, reporting each failure through a false return
 * and a message in LastError, which GetLastError also returns. InitializeOI stores the application
 * values, then checks authorization, initializes DatabaseContext and tests the connection,
 * stopping at the first failure. AutoAllocateBooking loads the booking by number, calls
 * LoadBookingInfo on it and hands it to AutoAllocator, turning any exception into false.
 */
using ZalneVo.Classes;
using ZalneVo.Data_Layer;
using ZalneVo.Interfaces;
using System.Runtime.InteropServices;


namespace ObviTro.Classes
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through the IOIComHelper
    /// interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class OIComHelper : IOIComHelper
    {

        public string LastError { get; set; }

        private bool ValidateAuth()
        {
            bool response = true;

            if (!ZalvoviaApp.ValidAuth)
            {
                response = false;
                LastError = "Your Zalvovia application has not been authorized for more than 1 month and therefore cannot be used with the ObviTro application";
            }

            return response;
        }

        private bool ValidateDB()
        {
            bool response = true;

            try
            {
                DatabaseContext.Initialize();
            }
            catch (System.Exception ex)
            {
                LastError = ex.Message;
                response = false;
            }

            return response;
        }        

        public bool InitializeOI(int appID, string zalvoviaPath, string pastelPath)
        {
            ZalvoviaApp.SetApplicationValues(appID, zalvoviaPath, pastelPath);

            bool userEnabled = true;
            userEnabled = ValidateAuth();
            if (userEnabled)
            {
                userEnabled = ValidateDB();
                if (userEnabled)
                {
                    userEnabled = DatabaseContext.TestConnection();
                    // The connection test reports its own message through
                    // DatabaseContext.LastError, which is copied here.
                    if (!userEnabled)
                        LastError = DatabaseContext.LastError;
                }
            }
            return userEnabled;
        }

        public bool AutoAllocateBooking(int bookingNum, int transactionId = 0)
        {
            AutoAllocator allocator = new AutoAllocator();
            BookingDataProvider dp = new BookingDataProvider();
            Booking b = null;
            bool response = true;

            b = dp.GetBookingByNumber(bookingNum);
            // A missing booking fails without an exception, and LastError names the booking
            // number.
            if (b == null)
            {
                response = false;
                LastError = "Booking with number " + bookingNum.ToString() + " not found";
            }
            else
            {
                try
                {
                    b.LoadBookingInfo();
                    // transactionId defaults to 0 and is passed through unchanged to the
                    // allocator.
                    allocator.AutoAllocateBooking(b, transactionId);
                }
                catch (System.Exception ex)
                {
                    response = false;
                    LastError = ex.Message;
                }
            }

            return response;

        }

        public string GetLastError()
        {
            return LastError;
        }
    }
}
