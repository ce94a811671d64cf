/*
 * Handles the public pages, the login and logout flow, password reminders and the menu list for
 * signed-in users. A login POST looks the user up through AdminDashboardDetails.Login and branches
 * on the UserType and IsSuperAdmin columns of the first row. Each branch sets a forms-auth cookie,
 * two plain cookies and its own set of session keys, then redirects to either the admin area or
 * the store dashboard. GetMenu, HideDoorDashMenus and GetAdminUserId read those session keys
 * later, so they only give user-specific results after a successful login. Logout clears the keys
 * and sends the browser back to the login page.
 */
using System;
using System.Data;
using System.Web.Mvc;
using Allarel.Models;
using Allarel.Common;
using System.Net;
using System.Data.SqlClient;
using System.Web;
using System.Net.Mail;
using System.Web.Security;



namespace Allarel.Controllers
{
    public class HomeController : Controller 
    {
        private DbActionCreateUsers _objCreateUSer = new DbActionCreateUsers();

        public ActionResult Index()
        {
            ViewBag.Message = "Modify this template to jump-start your ASP.NET MVC application.";

            return View();
        }

        public ActionResult About()
        {
            ViewBag.Message = "Your app description page.";

            try
            {
                Customer objCustomer = new Customer();
                // Calls CheckAuthontication with two fixed string arguments and shows the integer
                // it returns on the About page.
                int CheckFlag = objCustomer.CheckAuthontication("1111","2222");
                ViewBag.FlagMessage = string.Format("your key flag is {0}", CheckFlag);
            }
            catch (Exception ex)
            {
                // Any exception from the check is caught so the page still renders, with the
                // exception text in FlagMessage.
                ViewBag.FlagMessage = "error " + ex.Message;
            }

            return View();
        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }
        public ActionResult LandingPage()
        {
            return View();
        }

        public ActionResult Support()
        {
            return View();
        }

        [HttpPost]
        public JsonResult SubmitSupport(string name, string email, string address, string phoneno,string problem)
        {
            DbCustomerCard _objsendmail = new DbCustomerCard();
            // If SendSupportMail returns normally, the reply is the same fixed text whatever the
            // mail helper did; an exception it throws is not caught here.
            _objsendmail.SendSupportMail(name, email, address, phoneno, problem);
            return Json("Thanks For Contacting Us");
        }


        public ActionResult Login()
        {
            // Opening the login page ends any earlier sign-in: it drops the forms-auth ticket and,
            // below, abandons the session.
            FormsAuthentication.SignOut();
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            // An expiry an hour in the past, plus no-cache and no-store, tells browsers and
            // proxies not to reuse this page, so Back after logout does not show a stored copy.
            Response.Cache.SetExpires(DateTime.UtcNow.AddHours(-1));
            Response.Cache.SetNoStore();
            Session.Abandon();
            return View();
        }

        // This action handles the form POST and the user has clicked the submit button 
        // on the form
        [HttpPost]
        public ActionResult Login(LoginModel model)
        {
            AdminDashboardDetails _objAdminlogin = new AdminDashboardDetails();
            
                try
                {
                    // When model validation fails, no error message is set and the code falls
                    // through to redisplay the posted model.
                    if (ModelState.IsValid)
                    {
                        _AdminCreateUser _objCreateAdminUSer = new _AdminCreateUser();
                        _objCreateAdminUSer.EmailID = model.UserName;
                        _objCreateAdminUSer.Password = model.Password;
                        // Any row in the first table counts as a match; only the first row is read
                        // after this.
                        DataSet dslogin = _objAdminlogin.Login(_objCreateAdminUSer);
                        if (dslogin.Tables[0].Rows.Count > 0)
                        {
                            int ttm = Session.Timeout;
                            // Raises the session lifetime to 120 minutes when it is 60 or less.
                            // For example, 20 becomes 120, while 180 is left unchanged.
                            if (ttm <= 60)
                            {
                                Session.Timeout = 120;
                            }

                            // A DBNull UserType gives an empty string from ToString, so users
                            // stored without a type take the empty-type branch further down.
                            string _userType = dslogin.Tables[0].Rows[0]["UserType"].ToString();

                            if (_userType != null && _userType != "")
                            {
                                // Admin users keep their id under AdminUserId, while store users
                                // keep it under UserId. GetMenu picks between these two keys by
                                // its type argument. A non-empty UserType other than these four
                                // values matches no branch, gets no redirect, and ends at the
                                // login view with no message.
                                if (_userType == "ADMIN" || _userType == "ADMINUSER")
                                {
                                    // A persistent flag of false makes the auth cookie last only
                                    // for the browser session. The ticket name is the user's
                                    // FirstName, not the email address.
                                    FormsAuthentication.SetAuthCookie(dslogin.Tables[0].Rows[0]["FirstName"].ToString(), false);
                                    //Create Cookie
                                    Response.Cookies["AllaRelUser"].Value = dslogin.Tables[0].Rows[0]["FirstName"].ToString();
                                    Response.Cookies["AllaRelId"].Value = dslogin.Tables[0].Rows[0]["UserID"].ToString();

                                    System.Web.HttpContext.Current.Session["Username"] = dslogin.Tables[0].Rows[0]["FirstName"].ToString();
                                    System.Web.HttpContext.Current.Session["AdminUserId"] = dslogin.Tables[0].Rows[0]["UserID"].ToString();
                                    System.Web.HttpContext.Current.Session["StoreID"] = dslogin.Tables[0].Rows[0]["StoreID"].ToString();
                                    System.Web.HttpContext.Current.Session["IsSuperAdmin"] = dslogin.Tables[0].Rows[0]["IsSuperAdmin"].ToString();
                                    return RedirectToAction("Index", "AdminArea");
                                }
                               
                                else if (_userType == "STOREADMIN" || _userType == "STOREUSER")
                                {
                                    // Store users also get StoreUserType, StoreID and contact
                                    // details in the session. GetMenu reads StoreUserType to
                                    // switch to STOREADMIN menus, and HideDoorDashMenus reads
                                    // StoreID.
                                    FormsAuthentication.SetAuthCookie(dslogin.Tables[0].Rows[0]["FirstName"].ToString(), false);
                                    //Create Cookie
                                    Response.Cookies["AllaRelUser"].Value = dslogin.Tables[0].Rows[0]["FirstName"].ToString();
                                    Response.Cookies["AllaRelId"].Value = dslogin.Tables[0].Rows[0]["UserID"].ToString();
                                    System.Web.HttpContext.Current.Session["Username"] = dslogin.Tables[0].Rows[0]["FirstName"].ToString();
                                    System.Web.HttpContext.Current.Session["UserId"] = dslogin.Tables[0].Rows[0]["UserID"].ToString();
                                    System.Web.HttpContext.Current.Session["StoreID"] = dslogin.Tables[0].Rows[0]["StoreID"].ToString();
                                    System.Web.HttpContext.Current.Session["StoreEmailID"] = dslogin.Tables[0].Rows[0]["EmailID"].ToString();
                                    System.Web.HttpContext.Current.Session["StoreLastName"] = dslogin.Tables[0].Rows[0]["LastName"].ToString();
                                    System.Web.HttpContext.Current.Session["StoreAddress"] = dslogin.Tables[0].Rows[0]["Address"].ToString();
                                    System.Web.HttpContext.Current.Session["StorePhoneNO"] = dslogin.Tables[0].Rows[0]["PhoneNo"].ToString();
                                    System.Web.HttpContext.Current.Session["StoreISAdmin"] = dslogin.Tables[0].Rows[0]["IsAdmin"].ToString();
                                    System.Web.HttpContext.Current.Session["StoreIsSupreAdmin"] = dslogin.Tables[0].Rows[0]["IsSuperAdmin"].ToString();
                                    System.Web.HttpContext.Current.Session["StoreUserType"] = dslogin.Tables[0].Rows[0]["UserType"].ToString();
                                    System.Web.HttpContext.Current.Session["IsSuperAdmin"] = dslogin.Tables[0].Rows[0]["IsSuperAdmin"].ToString();
                                    return RedirectToAction("StoreDashBoard", "StoreDashboard");
                                }
                            }

                            else if (_userType == null || _userType == "")
                            {
                                //Super admin
                                if (dslogin.Tables[0].Rows[0]["IsSuperAdmin"].ToString() == "1")
                                {
                                    // A super admin with no type is saved under AdminUsername
                                    // instead of Username, and gets no StoreID.
                                    FormsAuthentication.SetAuthCookie(dslogin.Tables[0].Rows[0]["FirstName"].ToString(), false);
                                    //Create Cookie
                                    Response.Cookies["AllaRelUser"].Value = dslogin.Tables[0].Rows[0]["FirstName"].ToString();
                                    Response.Cookies["AllaRelId"].Value = dslogin.Tables[0].Rows[0]["UserID"].ToString();
                                    System.Web.HttpContext.Current.Session["AdminUsername"] = dslogin.Tables[0].Rows[0]["FirstName"].ToString();
                                    System.Web.HttpContext.Current.Session["AdminUserId"] = dslogin.Tables[0].Rows[0]["UserID"].ToString();
                                    System.Web.HttpContext.Current.Session["IsSuperAdmin"] = dslogin.Tables[0].Rows[0]["IsSuperAdmin"].ToString();
                                    return RedirectToAction("Index", "AdminArea");
                                }
                                else
                                {
                                    // This branch stores no StoreID, so HideDoorDashMenus later
                                    // converts the missing value to 0 and looks up store 0.
                                    FormsAuthentication.SetAuthCookie(dslogin.Tables[0].Rows[0]["FirstName"].ToString(), false);
                                    //Create Cookie
                                    Response.Cookies["AllaRelUser"].Value = dslogin.Tables[0].Rows[0]["FirstName"].ToString();
                                    Response.Cookies["AllaRelId"].Value = dslogin.Tables[0].Rows[0]["UserID"].ToString();
                                    System.Web.HttpContext.Current.Session["Username"] = dslogin.Tables[0].Rows[0]["FirstName"].ToString();
                                    System.Web.HttpContext.Current.Session["UserId"] = dslogin.Tables[0].Rows[0]["UserID"].ToString();
                                    System.Web.HttpContext.Current.Session["IsSuperAdmin"] = dslogin.Tables[0].Rows[0]["IsSuperAdmin"].ToString();
                                    return RedirectToAction("StoreDashBoard", "StoreDashboard");
                                }
                               

                            }
                        }
                        else
                        {
                            // No row was returned, so the user stays on the login page with this
                            // message.
                            ViewBag.errormessage = "The user name or password provided is incorrect.";
                        }
                        
                       
                        
                    }
                }
                catch (Exception ex)
                {
                    // Catches database failures and missing columns alike and replaces them with a
                    // generic message.
                    ViewBag.errorMessage = "An error occurred while logging in. Please try again.";
                }
                // Reached on invalid input, on no matching row, on an unrecognised UserType or
                // after an exception. It returns a partial view rather than a full page.
                return PartialView(model);

               
            
        }
        
        public ActionResult logout()
        {            
            // Only some session keys are nulled here. The redirect at the end runs the GET Login
            // action, which abandons the whole session, including StoreID and the Store* keys.
            FormsAuthentication.SignOut();
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetExpires(DateTime.UtcNow.AddHours(-1));
            Response.Cache.SetNoStore();
            SessionUtility.AffiliateSession = null;
            // Sets the cookie value to null. The AllaRelUser cookie is not touched.
            Response.Cookies["AllaRelId"].Value = null;
            System.Web.HttpContext.Current.Session["Username"] = null;
            System.Web.HttpContext.Current.Session["UserId"] = null;
            System.Web.HttpContext.Current.Session["AdminUsername"] = null;
            System.Web.HttpContext.Current.Session["AdminUserId"] = null;
            System.Web.HttpContext.Current.Session["IsSuperAdmin"] = null;
            System.Web.HttpContext.Current.Session["StoreUserType"] = null;
            return RedirectToAction("Login", "Home");
        }
        #region Forgot Password
       
        public ActionResult ForgotPassword()
        {
            // Empty values give the view something to read before anything has been posted.
            ViewBag.msg = "";
            ViewBag.status = "";
            return View();
        }
        [HttpPost]
        public ActionResult ForgotPassword(FormCollection fc)
        {
            ViewBag.msg = "";
            // Status stays "0" unless the mail helper reports success.
            ViewBag.status = "0";
            AdminDashboardDetails _objAdminlogin = new AdminDashboardDetails();
            try
            {
                // If the form has no AdminEmail field, Trim throws, and the catch below shows the
                // generic error.
                string AdminEmail = fc["AdminEmail"].Trim();
                DataSet dsCheckEmail = new DataSet();
                dsCheckEmail = _objAdminlogin.GetEmailForSendPassword(AdminEmail);
                if (dsCheckEmail.Tables[0].Rows.Count > 0)
                {
                    // Passes the stored email, first name, password, address and last name to the
                    // mail helper. Only a return value of 1 counts as sent.
                    int alert = _objAdminlogin.SenForgotPassword(Convert.ToString(dsCheckEmail.Tables[0].Rows[0]["EmailID"]), Convert.ToString(dsCheckEmail.Tables[0].Rows[0]["FirstName"]), Convert.ToString(dsCheckEmail.Tables[0].Rows[0]["Password"]), Convert.ToString(dsCheckEmail.Tables[0].Rows[0]["Address"]), Convert.ToString(dsCheckEmail.Tables[0].Rows[0]["LastName"]));

                    if (alert == 1)
                    {
                        ViewBag.msg = "Password has been sent on your registered Email.";
                        ViewBag.status = "1";
                    }
                    else
                    {
                        ViewBag.msg = "Something Went Wrong !! Please Try Again !!";
                        ViewBag.status = "0";
                    }
                }
                else
                {
                    // An unknown address keeps status "0" and shows this message.
                    ViewBag.msg = "Invalid Email, Please Enter Valid Email.";
                }
            }
            catch (Exception)
            {
                ViewBag.msg = "Error while sending Your Login Details, Please Try Again !";
            }
            return View();
        }
        [HttpPost]
        public JsonResult GetMenu(string type)
        {
            if (Session.Contents.Count == 0) RedirectToAction("logout");


            string storetypeval = string.Empty;
                DBUserRights _objDbMenuRights = new DBUserRights();
                 GetUserRightsResponse objGetUserRightsResponse = new GetUserRightsResponse();
                string userid = "";
                // Picks the admin id key or the store user id key depending on which area asked
                // for the menu. A missing key gives an empty string, because Convert.ToString of
                // null returns string.Empty.
                if (type == "Admin")
                    userid = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
                else
                    userid = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);

                storetypeval = Convert.ToString(System.Web.HttpContext.Current.Session["StoreUserType"]);
                // A STOREADMIN session overrides the requested type. For example, type "Store"
                // with StoreUserType "STOREADMIN" calls GetMenu(userid, "STOREADMIN",
                // "STOREADMIN"). With "STOREUSER", type stays "Store".
                type = (storetypeval == "STOREADMIN" ? storetypeval: type);
                objGetUserRightsResponse = _objDbMenuRights.GetMenu(userid,type,storetypeval);

                // HideDoorDashMenus runs its database lookup on each call, so this method queries
                // twice. The two results are opposite conditions, so exactly one pair of menu ids
                // is removed.
                if (HideDoorDashMenus())
                {
                    string[] doordashMenuList = { "38", "39" };
                    foreach (string doordashMenu in doordashMenuList)
                    {
                        // When DoorDash menus are hidden, every entry whose MenuId equals "38" or
                        // "39" is removed.
                        objGetUserRightsResponse.ListUserRights.RemoveAll(x => x.MenuId.Equals(doordashMenu));
                    }
                }
                if(!HideDoorDashMenus())
                {
                    string[] marqetaMenuList = { "13", "14" };
                    foreach (string marqetaMenu in marqetaMenuList)
                    {
                        // For a store that delivers through DoorDash, menus "13" and "14" are
                        // removed instead, and 38 and 39 stay.
                        objGetUserRightsResponse.ListUserRights.RemoveAll(x => x.MenuId.Equals(marqetaMenu));
                    }
                }
                return Json(objGetUserRightsResponse);
        }

        

        /// <summary>
        /// Returns true unless the store's first delivery row says exactly "DOOR DASH DELIVERY".
        /// The comparison is case-sensitive, so "Door Dash Delivery" still returns true. A store
        /// with no delivery row also returns true.
        /// </summary>
        public bool HideDoorDashMenus()
        {
            bool IsHDoorDashMenus = true;
            // A missing StoreID session value converts to 0, so the lookup then uses StoreID=0.
            int StoreID = Convert.ToInt32(System.Web.HttpContext.Current.Session["StoreID"]);
            MySqlHelper objHelper = new MySqlHelper();
            GetUserRightsResponse objGetUserRightsResponse = new GetUserRightsResponse();
            string strStoreQry = "Select * from tbl_store_delivery_through_master where StoreID=" + StoreID.ToString();
            DataTable dt = new DataTable();
            dt = objHelper.DataTable_return(strStoreQry);
            if (dt.Rows.Count > 0)
            {
                string deliverType = Convert.ToString(dt.Rows[0]["Delivery_Through_Type"]);
                if (deliverType == "DOOR DASH DELIVERY")
                    IsHDoorDashMenus = false;
                else
                    IsHDoorDashMenus = true;
            }
                return IsHDoorDashMenus;
        }
        [HttpPost]
        public JsonResult GetAdminUserId()
        {
            // Gives an empty string for store logins, which never set AdminUserId; only admin and
            // super-admin logins do.
            string userid = Convert.ToString(System.Web.HttpContext.Current.Session["AdminUserId"]);
            return Json(userid);
        }
        #endregion
       
    }
}
