/*
 * Serves the store product listing page: the GET action shows the first page of 50 items with no
 * filters, and the POST action reads the filter form, picks one of several lookup flags for the
 * product query, and pages the result. Both actions fill the same ViewBag keys (size list,
 * page-size options, selected UPC, category and brand, brand and category dropdowns) that the view
 * reads back. A third action returns the add/edit partial for a single product. All three rely on
 * the session: the listing actions redirect to the login page when no user is signed in.
 */
#region Namespaces
using Allarel.Filters;
using Allarel.Models;
using PagedList;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
#endregion

namespace Allarel.Controllers
{
	public partial class StoreController : Controller
	{
		[HttpGet]
		public ActionResult AddStoreProducts()
		{
			// Only a signed-in session gets the listing; otherwise control goes to the login
			// action.
			if (System.Web.HttpContext.Current.Session["UserId"] != null)
			{
				ViewBag.ItemSize = new SelectList(GetSizeList(), "Value", "Text");

				int pageIndex = 1;
				pageIndex = 1;
				int pageSize = 50;
				ViewBag.psize = pageSize;
				ViewBag.UPCCODE = "";
				ViewBag.Catgr = 0;
				ViewBag.Brnd = 0;
				// Offers the same page-size options as the POST action, but here 50 is preselected
				// to match the default page size.
				ViewBag.PageSize = new List<SelectListItem>()
				{
					new SelectListItem(){ Value = "10", Text= "10"},
					new SelectListItem(){ Value = "20", Text= "20"},
					new SelectListItem(){ Value = "30", Text= "30"},
					new SelectListItem(){ Value = "40", Text= "40"},
					new SelectListItem(){ Value = "50", Text= "50", Selected =true},
				};
				IPagedList<StoreProductDetails> stores = null;
				ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
				ViewBag.Brand = new SelectList(GetBrandList1(0, 0), "Value", "Text");
				// Category and brand 0 ask for the unfiltered list, which is then cut to page 1 of
				// 50.
				stores = _objStoreProduct.GetStoreItemsDetailsByBrand(0, 0).ToPagedList(pageIndex, pageSize);
				return View(stores);
			}
			else
			{
				return RedirectToAction("Login", "Home");
			}
		}


		[HttpPost]
		public ActionResult AddStoreProducts(int? page, int? pageSize, string UpcCode, long? Category, long? Band, int? pagenumber, string searchtext, bool getall, bool isTopPick, bool isNonSize)
		{
			IPagedList<StoreProductDetails> stores = null;

			// A missing brand counts as 0, so the checks below that compare Band with 0 treat it
			// as "no brand".
			if (Band == null) { Band = 0; }
			// A zero from the session check means there is no live session.
			int CheckFlag = CheckSessionValue();
			if (CheckFlag == 0)
			{
				ReturnConformation objReturnMessage = new ReturnConformation();
				objReturnMessage.Status = Constant._sessionExpiredMessage;
				return RedirectToAction("Login", "Home");
			}
			Int32 iii = (pagenumber ?? 1) - 1;
			Int32 pageSize1 = pageSize ?? 10;
			int index = 0;
			int limit = 0;
			// The index and limit passed to the query come from the requested page size and page
			// number, defaulting to 10 and 1: for page size 20 and page 3, index is 20 and limit
			// is 20*3-1 = 59.
			index = pageSize ?? 10;
			limit = (((pageSize ?? 10) * (pagenumber ?? 1)) - 1);
			#region
			ViewBag.ItemSize = new SelectList(GetSizeList(), "Value", "Text");

			int pageIndex = 1;
			// The page from the pager wins over the form's page number, and 1 is used when both
			// are missing or 0: page null with pagenumber 3 gives 3.
			pageIndex = page == null || page == 0 ? (pagenumber == null || pagenumber == 0 ? 1 : Convert.ToInt32(pagenumber)) : Convert.ToInt32(page);
			int pageSize2 = pageSize == null || pageSize == 0 ? 10 : (int)pageSize;
			ViewBag.psize = pageSize2;
			ViewBag.UPCCODE = UpcCode;
			ViewBag.Catgr = Category;
			ViewBag.Brnd = Band;

			ViewBag.PageSize = new List<SelectListItem>()
			{
				new SelectListItem(){ Value = "10", Text= "10"},
				new SelectListItem(){ Value = "20", Text= "20"},
				new SelectListItem(){ Value = "30", Text= "30"},
				new SelectListItem(){ Value = "40", Text= "40"},
				new SelectListItem(){ Value = "50", Text= "50"},
			};

            // A UPC code takes priority over the category and brand branches, since only one of
            // these three runs.
            if (!String.IsNullOrEmpty(UpcCode))
            {
                stores = _objStoreProduct.GetAddeddStoreItemDetail("3", Convert.ToString(Category), Convert.ToString(Band),
                 Convert.ToString(UpcCode),
                Convert.ToString(index), Convert.ToString(limit)).ToPagedList(pageIndex, pageSize2);
			}
			else if (Category != 0 && Band == 0 && !isNonSize)
			{
				string Flag = "0";
				if (getall)
				{
					Flag = "2";
				}
				else
				{
					Flag = "4";
				}
				stores = _objStoreProduct.GetAddeddStoreItemDetail(Flag, Convert.ToString(Category), Convert.ToString(Band),
			      Convert.ToString(UpcCode),
			     Convert.ToString(index), Convert.ToString(limit)).ToPagedList(pageIndex, pageSize2);
			}
            else if (Category != 0 && Band != 0 && !isNonSize)
            {
                stores = _objStoreProduct.GetAddeddStoreItemDetail("1", Convert.ToString(Category), Convert.ToString(Band),
                 Convert.ToString(UpcCode),
                Convert.ToString(index), Convert.ToString(limit)).ToPagedList(pageIndex, pageSize2);
            }

            // The top-pick and non-size checks run after the branches above and replace any result
            // they produced; the non-size query runs last, so it wins when both apply.
            if (isTopPick)
            {
                stores = _objStoreProduct.GetAddeddStoreItemDetail("5", Convert.ToString(Category), Convert.ToString(Band),
                 Convert.ToString(UpcCode),
                Convert.ToString(index), Convert.ToString(limit)).ToPagedList(pageIndex, pageSize2);
            }

            if (isNonSize && Category != 0)
            {
                stores = _objStoreProduct.GetAddeddStoreItemDetail("6", Convert.ToString(Category), Convert.ToString(Band),
                 Convert.ToString(UpcCode),
                Convert.ToString(index), Convert.ToString(limit)).ToPagedList(pageIndex, pageSize2);
            }
			ViewBag.Category = new SelectList(GetCatList(0), "Value", "Text");
			// The brand dropdown lists only brands of the selected category, with 0 when none is
			// chosen.
			ViewBag.Brand = new SelectList(GetStoreBrandList(Category ?? 0), "Value", "Text");
			// With no UPC code, no category and no top pick, no query runs, so an empty page is
			// passed instead to keep the view's model non-null.
			if (stores == null)
			{
				List<StoreProductDetails> lst = new List<StoreProductDetails>();
				stores = lst.ToPagedList(pageIndex, pageSize2);
			}
			#endregion
			return View(stores);
		}
		[HttpPost]
		public PartialViewResult AddEditAddStoreProduct()
		{
			// The partial starts from a blank product, so the form opens with empty fields.
			StoreProductDetails obj = new StoreProductDetails();
			try
			{
				ViewBag.SizeList = new SelectList(GetSizeList(), "Value", "Text");
				return PartialView("_AddEditAddStoreProduct", obj);
			}
			catch (Exception ex)
			{
				#region [ Error Logging]
				string userId = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
				string StoreID = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
				// The log entry records the signed-in user and store from the session before the
				// exception is rethrown to the caller.
				int LogRowCount = CommonMethods.ErrorLogEntry("StoreController ", "AddItemInStoreTable", ex.Message, userId, StoreID, "Panel Side");
				#endregion
				ViewBag.errorMessage = "Something went wrong, Please try again !!";
				throw;
			}
		}
	}
}
