using Allarel.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
namespace Allarel.Services
{
    public class BrandService
    {
        /// <summary>
        /// With no StoreID (null, empty or "0"), brands are read directly from the database.
        /// Otherwise the call is delegated to Category.AppGetBrandList. Exceptions are logged, and
        /// the list built so far, possibly empty or partial, is returned.
        /// </summary>
        public List<BrandDetails> GetAllBrands(Category _objInput)
        {
            List<BrandDetails> objBrandDet = new List<BrandDetails>();
            try
            {
                if (string.IsNullOrEmpty(_objInput.StoreID) || _objInput.StoreID == "0")
                {
                    MySqlHelper objhelper = new MySqlHelper();

                    string Query = "SELECT BM.BrandId, BM.CategoryId, BrandName, BM.Title, BM.Small_description, BM.ImagePath FROM tbl_brand_masterr BM ";
                    // The join keeps only brands that have at least one product. GROUP BY
                    // collapses the duplicate rows the join produces.
                    Query += "INNER JOIN tbl_product_master PM ON BM.BrandId = PM.BrandId WHERE BM.Status = 1";
                    if (!string.IsNullOrEmpty(_objInput.CategoryID) && _objInput.CategoryID != "0")
                    {
                        Query += " AND BM.CategoryId='" + global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(_objInput.CategoryID) + "'";
                    }
                    Query += " GROUP BY BM.BrandId, BM.CategoryId, BrandName, BM.Title, BM.Small_description, BM.ImagePath";
                    // RAND() makes row order differ on each call, so DisplayOrder is the only
                    // stable sort key returned.
                    Query += " ORDER BY RAND();";
                    DataSet ds = objhelper.DataSet_return(Query);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string SeverPath = ConfigurationManager.AppSettings["ServerUrl"];
                        string imagePath = "/Images/Brand/";
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            BrandDetails objBrandViewList = new BrandDetails();
                            // The query selects CategoryId. DataRow falls back to a
                            // case-insensitive column match when no exact name exists.
                            objBrandViewList.CategoryID = Convert.ToString(dr["CategoryID"]);
                            objBrandViewList.BrandID = Convert.ToString(dr["BrandId"]);
                            objBrandViewList.BrandName = Convert.ToString(dr["BrandName"]);
                            objBrandViewList.Title = Convert.ToString(dr["Title"]);
                            objBrandViewList.Descripation = Convert.ToString(dr["Small_description"]);
                            // Brand 869 gets DisplayOrder "1" and every other brand gets "2",
                            // which puts it first when sorted.
                            if (objBrandViewList.BrandID == "869") objBrandViewList.DisplayOrder = "1"; else objBrandViewList.DisplayOrder = "2";
                            objBrandViewList.ImagePath = SeverPath + imagePath + Convert.ToString(dr["ImagePath"]);
                            objBrandDet.Add(objBrandViewList);
                        }
                    }
                }
                else
                {
                    // AppGetBrandList receives "0" rather than a null or empty CategoryID.
                    if (string.IsNullOrEmpty(_objInput.CategoryID)) _objInput.CategoryID = "0";
                    Category objCat = new Category();
                    ReturnCategory objRetCategory = objCat.AppGetBrandList(_objInput);
                    if (objRetCategory != null && objRetCategory._BrandList != null && objRetCategory._BrandList.Count > 0)
                    {
                        objBrandDet = objRetCategory._BrandList;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("BrandService ", "GetAllBrands", ex.Message, "0", "", "AppSide");
            }
            return objBrandDet;
        }
    }
}
