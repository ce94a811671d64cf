/*
 * Backs the admin product screens with reads and writes against tbl_product_master, the per-store
 * tbl_product_store_master, the new-items staging table and tbl_size_master. It calls the objDAL
 * helper either with stored procedures and MySqlParameter lists or with SQL text built by
 * concatenation. Most values placed in quoted literals pass through SqlValue, and the id list for
 * moving staged items passes through SqlIdList; a few search texts are instead stripped of
 * punctuation. List readers map each result row onto a fresh model object, and several issue a
 * category lookup and a brand lookup per row. Only four methods catch exceptions; the others let
 * database and conversion errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web.Mvc;
using System.Web;
using MySql.Data.MySqlClient;
using System.Net.Mail;

namespace Allarel.Models
{
    public class AdminProductDetails
    {
        /// <summary>
        /// Connection helper used by every method; GetUpcUsedInStore replaces it with a new
        /// instance before it queries.
        /// </summary>
        private MySqlHelper objDAL = new MySqlHelper();
        /// <summary>
        /// Scratch result set that nearly every method reassigns before reading Tables[0]. After
        /// any call it holds whatever that method loaded last, so no method depends on a value
        /// another method left here.
        /// </summary>
        private DataSet _ds;
        /// <summary>
        /// Parameter list rebuilt from scratch at each stored-procedure call site, so parameters
        /// never carry over from one call to the next.
        /// </summary>
        List<MySqlParameter> _objListParam;

        /// <summary>
        /// Get ADmin Product Details from SEarch by UPC
        /// </summary>
        /// <param name="_upc"></param>
        /// <param name="_action"></param>
        /// <returns></returns>
        /// THIS FUNCTION IS USED TO DETAIL OF PRODUCT OR SIZE LIST DETAILS
        public DataSet GetAdminProductData(string _upc, string _action)
        {
            // The _action string selects the branch of SP_Admin_Product_Details. Callers here pass
            // "1" with an empty UPC to read the size list, and "2" to look up a UPC before an
            // insert. A non-numeric _action makes Convert.ToInt32 throw a FormatException, which
            // the catch below turns into an empty DataSet.
            try
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("@_action", Convert.ToInt32(_action)));
                _objListParam.Add(new MySqlParameter("@_upcCode", _upc));
                _ds = new DataSet();
                _ds = objDAL.SP_DataSet_return("SP_Admin_Product_Details", _objListParam.ToArray());
                return _ds;
            }
            catch (Exception ex)
            {
                //Failed
                string userid = Convert.ToString(System.Web.HttpContext.Current.Session["UserId"]);
                string storeid = Convert.ToString(System.Web.HttpContext.Current.Session["StoreID"]);
                // Logs the failure under the session UserId, then returns a DataSet with no
                // tables. Callers that index Tables[0] on this result get an
                // IndexOutOfRangeException rather than an empty row set.
                CommonMethods.ErrorLogEntryPanel("GetAdminProductData ", "GetAdminProductData", ex.Message.ToString(), userid, "0", "Admin Panel Side");
                _ds = new DataSet();
                return _ds;
            }
        }

        /// <summary>
        /// GET SIZE LIST
        /// </summary>
        /// <returns></returns>
        /// ADMIN SIZE ADD PAGE 
        public List<SelectListItem> GetSizeList()
        {
            List<SelectListItem> objRetrun = new List<SelectListItem>();
            SelectListItem obj = new SelectListItem();
            _ds = new DataSet();
            // Action 1 of GetAdminProductData returns the sizes; each row's size column becomes
            // both the value and the text of one dropdown item.
            _ds = GetAdminProductData("", "1");
            // The "0" placeholder is added only when at least one size exists, so an empty size
            // table yields an empty list rather than a lone placeholder.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                obj.Value = "0";
                obj.Text = "--Select Size--";
                obj.Selected = true;
                objRetrun.Add(obj);
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    // A new SelectListItem is needed per row; reusing obj would add the same
                    // reference repeatedly, and every entry would then show the last size.
                    obj = new SelectListItem();
                    obj.Value = dr["size"].ToString();
                    obj.Text = dr["size"].ToString();
                    objRetrun.Add(obj);
                }
            }
            return objRetrun;
        }

        /// <summary>
        ///  Add New Product 
        /// </summary>
        /// <param name="_objInput"></param>
        /// <returns></returns>
        public ResponseConform AddNewProduct(_AdminProduct _objInput)
        {
            ResponseConform objRetuen = new ResponseConform();
            _ds = new DataSet();
            // Action 2 looks the UPC up first. Any returned row blocks the insert and returns
            // Failed, so a duplicate UPC is rejected before any SQL is written.
            _ds = GetAdminProductData(_objInput.Upc_Code, "2");
            if (_ds.Tables[0].Rows.Count > 0)
            {
                objRetuen.status = "Failed";
                objRetuen.errorMessage = "UPC Is Allready Exist  !!";
                return objRetuen;
            }
            else
            {
                // Create_date gets today's date only, in yyyy-MM-dd form with no time. Create_ip
                // comes from CommonMethods.GetLocalIPAddress, and Create_by is
                // _VariableStatic._AdminID written unquoted. Status is 1, so the row passes the
                // Status=1 filters used by the update, delete and lookup methods. GalleryFolder is
                // not set here.
                string Query = "insert into tbl_product_master (CategoryID,BrandID,Upc_Code,Product_Name,Description_Small,Description_Detail,Create_date,Create_ip,Create_by,Size,Status,ImagePath)"
                    + "values('" + SqlValue(_objInput.CategoryID) + "','" + SqlValue(_objInput.BrandID) + "','" + SqlValue(_objInput.Upc_Code) + "','" + SqlValue(_objInput.ProductName) + "','" + SqlValue(_objInput.SmallDesc) + "','" + SqlValue(_objInput.DetailDesc) + "','" + string.Format("{0:yyyy-MM-dd}", DateTime.Now) + "','" + CommonMethods.GetLocalIPAddress() + "'," + _VariableStatic._AdminID + ",'" + SqlValue(_objInput.Size) + "',1,'" + SqlValue(_objInput.ImagePath) + "')";
                // Success is returned whenever ExecuteNonQuery_IUD returns without throwing; its
                // result is not examined.
                objDAL.ExecuteNonQuery_IUD(Query);
                objRetuen.status = "Success";
                objRetuen.errorMessage = "Record Saved Successfully !!";
                return objRetuen;
            }
        }

        /// <summary>
        /// Update Product
        /// </summary>
        /// <param name="_objInput"></param>
        /// <returns></returns>
        public ResponseConform UpdateProduct(_AdminProduct _objInput,bool updatestoreproduct = false)
        {
            ResponseConform objRetuen = new ResponseConform();
            // Convert.ToInt64 turns the string ProductID into the numeric key used in the WHERE
            // clause. A non-numeric id throws before anything is written.
            Int64 _ProductID = Convert.ToInt64(_objInput.ProductID);
            string Query = String.Empty;
            // Strips ; ' ( ) " / and \ from the name before saving, so "Kid's (Blue)" is stored as
            // "Kids Blue". A null ProductName throws a NullReferenceException on this first
            // Replace.
            _objInput.ProductName = _objInput.ProductName.Replace(";", "");
            _objInput.ProductName = _objInput.ProductName.Replace("'", "");
            _objInput.ProductName = _objInput.ProductName.Replace("(", "");
            _objInput.ProductName = _objInput.ProductName.Replace(")", "");
            _objInput.ProductName = _objInput.ProductName.Replace("\"", "");
            _objInput.ProductName = _objInput.ProductName.Replace("/", "");
            _objInput.ProductName = _objInput.ProductName.Replace("\\", "");
            // When no image path is supplied, the statement leaves ImagePath out and the stored
            // image stays; otherwise the same update also writes ImagePath. Both forms touch only
            // rows with Status=1, so an inactive product is not changed. BrandID and CategoryID go
            // through Convert.ToInt32, where a null string becomes 0 and non-numeric text throws.
            if (_objInput.ImagePath == "" || _objInput.ImagePath == null)
                Query = "Update tbl_product_master set BrandID=" + Convert.ToInt32(_objInput.BrandID).ToString()
                    + ",CategoryID=" + Convert.ToInt32(_objInput.CategoryID).ToString()
                    + ", Upc_Code='" + SqlValue(_objInput.Upc_Code) + "',Product_Name='" + SqlValue(_objInput.ProductName) +
                    "',Description_Small='" + SqlValue(_objInput.SmallDesc) + "' ,Description_Detail='" + SqlValue(_objInput.DetailDesc) + "',Size='" + SqlValue(_objInput.Size) + "',GalleryFolder='" + SqlValue(_objInput.GalleryFolder) + "' where ProductID=" + _ProductID.ToString() + " and Status=1";
            else
                Query = "Update tbl_product_master set ImagePath='" + SqlValue(_objInput.ImagePath) + "', BrandID=" + Convert.ToInt32(_objInput.BrandID).ToString()
            + ",CategoryID=" + Convert.ToInt32(_objInput.CategoryID).ToString()
            + ",Upc_Code='" + SqlValue(_objInput.Upc_Code) + "',Product_Name='" + SqlValue(_objInput.ProductName) +
            "',Description_Small='" + SqlValue(_objInput.SmallDesc) + "' ,Description_Detail='" + SqlValue(_objInput.DetailDesc) + "',Size='" + SqlValue(_objInput.Size) + "',GalleryFolder='" + SqlValue(_objInput.GalleryFolder) + "' where ProductID=" + _ProductID.ToString() + " and Status=1";
            objDAL.ExecuteNonQuery_IUD(Query);

            // With updatestoreproduct set, the new category and brand are copied to every store
            // row sharing the product's UPC. The match uses the UPC just saved, so store rows
            // still holding a previous UPC are not updated.
            if (updatestoreproduct)
            {
                Query = "update tbl_product_store_master set categoryid = " + Convert.ToInt32(_objInput.CategoryID) + ", brandid = " + Convert.ToInt32(_objInput.BrandID) + " where upc_code ='" + SqlValue(_objInput.Upc_Code) + "'";
                objDAL.ExecuteNonQuery_IUD(Query);
            }
            objRetuen.status = "Success";
            objRetuen.errorMessage = "Record Saved Successfully !!";
            return objRetuen;
        }

        /// <summary>
        ///  FUNCTION IS USED FOR REMOVE IMAGE FOR PARTICULAR PRODUCT
        /// </summary>
        /// <param name="_objInput"></param>
        /// <returns></returns>
        public ResponseConform RemoveProductImage(_AdminProduct _objInput)
        {
            ResponseConform objRetuen = new ResponseConform();
            string iQuery = "";
            // Clears ImagePath to an empty string regardless of Status. The ProductID conversion
            // runs before the try, so a non-numeric id throws to the caller instead of producing
            // the Error response.
            Int64 _ProductID = Convert.ToInt64(_objInput.ProductID);
            try
            {
                iQuery = "Update tbl_product_master set ImagePath='' where ProductID=" + _ProductID.ToString();
                objDAL.ExecuteNonQuery_IUD(iQuery);
                objRetuen.status = "Success";
                objRetuen.errorMessage = "Product Image Removed Successfully";
            }
            catch (Exception ex)
            {
                // Database failures are logged and reported as Error status with a generic message
                // rather than rethrown.
                objRetuen.status = "Error";
                objRetuen.errorMessage = "Something went wrong, Please try again !!";
                CommonMethods.ErrorLogEntryPanel("AdminProductDetails", "RemoveProductImage", ex.Message, "0", "0", "AdminPanel");
            }
            return objRetuen;
        }

        /// <summary>
        /// Update Verify Product Flag Coloumn 
        /// -Set 1 - mean Verify
        /// </summary>
        /// <param name="_objInput"></param>
        /// <returns></returns>
        public ResponseConform UpdateVerifyProductFlag(_AdminProduct _objInput)
        {
            ResponseConform objRetuen = new ResponseConform();
            string iQuery = "";
            Int64 _ProductID = Convert.ToInt64(_objInput.ProductID);
            try
            {
                // Sets VerifyFlag to 1, and nothing in this class resets it to 0.
                // GetNonBrandProduct reads this column back as VerifiedFlag.
                iQuery = "Update tbl_product_master set VerifyFlag=1 where ProductID=" + _ProductID.ToString();
                objDAL.ExecuteNonQuery_IUD(iQuery);
                objRetuen.status = "Success";
                objRetuen.errorMessage = "Product Details Marked As Verified";
            }
            catch (Exception ex)
            {
                objRetuen.status = "Error";
                objRetuen.errorMessage = "Something went wrong, Please try again !!";
                CommonMethods.ErrorLogEntryPanel("AdminProductDetails", "UpdateVerifyProductFlag", ex.Message, "0", "0", "AdminPanel");
            }
            return objRetuen;
        }

        /// <summary>
        /// DELETE PRODUCT TO ADMIN PANEL
        /// </summary>
        /// <param name="_ProductID"></param>
        /// <returns></returns>
        /// DELETE BUTTON FOR PRODUCT NOT IN STORE 
        public ResponseConform DeleteProduct(Int64 _ProductID)
        {
            ResponseConform objRetuen = new ResponseConform();
            // Deletes the row outright, but only while Status=1, so a product that IsActiveProduct
            // set to another status stays in place. The message reports success even when no row
            // matched.
            string Query = " Delete from tbl_product_master where ProductID=" + _ProductID.ToString() + " and Status=1";
            objDAL.ExecuteNonQuery_IUD(Query);
            objRetuen.status = "Success";
            objRetuen.errorMessage = "Record Deleted Successfully !!";
            return objRetuen;
        }

        /// <summary>
        /// THIS FUNCTION IS USED FOR AVTIVE FLAG OF PRODUCT 
        /// </summary>
        /// <param name="_ProductID"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public ResponseConform IsActiveProduct(int _ProductID, int status)
        {
            ResponseConform objRetuen = new ResponseConform();
            // No Status condition applies here, so this is the only method that changes Status on
            // an existing row, including setting it back to 1.
            string Query = "Update tbl_product_master set Status=" + status.ToString() + " where  ProductID=" + _ProductID.ToString();
            objDAL.ExecuteNonQuery_IUD(Query);
            objRetuen.status = "Success";
            objRetuen.errorMessage = "Record Updated Successfully !!";
            return objRetuen;
        }

        public ResponseConform MoveProduct(int _ProductID, int cat, int brand)
        {
            ResponseConform objRetuen = new ResponseConform();
            // Reassigns brand and category for one active product. Convert.ToInt32 on values that
            // are already int leaves them as they are. Store rows are not touched, unlike
            // UpdateProduct with updatestoreproduct set.
            string Query = "Update tbl_product_master set BrandID=" + Convert.ToInt32(brand).ToString()
                    + ",CategoryID=" + Convert.ToInt32(cat).ToString()
                    + " where ProductID=" + _ProductID.ToString() + " and Status=1";
            objDAL.ExecuteNonQuery_IUD(Query);
            objRetuen.status = "Success";
            objRetuen.errorMessage = "Record Updated Successfully !!";
            return objRetuen;
        }
        public ResponseConform MoveProducttoProductMaster(string ids, int cat, int brand)
        {
            ResponseConform objRetuen = new ResponseConform();
            _AdminGetNewAddedItems Obj = new _AdminGetNewAddedItems();
            var objlist = new List<_AdminGetNewAddedItems>();
            string Query = string.Empty;

            // SqlIdList keeps only numeric entries, so "12, abc, 7" becomes "12,7" in the IN list.
            // Only staged rows with Status=1 are read.
            Query = "select * from tbl_product_master_newitems where ProductID in (" + SqlIdList(ids) + ") and Status=1";
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(Query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    #region
                    // Each staged row is inserted into tbl_product_master under the caller's
                    // category and brand, keeping its StoreID, UPC, name and size, with Status 1.
                    // The staging row itself is not removed or changed here.
                    string Query1 = " INSERT INTO tbl_product_master (StoreID, CategoryID, BrandID,Upc_Code,Product_Name,Size,Status)"
                    + "VALUES (" + dr["StoreID"].ToString() + ", " + cat.ToString() + ", " + brand.ToString() + ",'" + SqlValue(dr["Upc_Code"].ToString()) + "','" +
                    SqlValue(dr["Product_Name"].ToString()) + "','" + SqlValue(dr["Size"].ToString()) + "'," + 1.ToString() + ");";
                    objDAL.ExecuteNonQuery_IUD(Query1);
                    #endregion
                    #region
                    // ORDER BY ProductID DESC LIMIT 1 picks the highest id for this UPC and store,
                    // and after the insert above that set includes the new row. This must run
                    // after the insert, because the store row below needs that id.
                    string Query11 = " SELECT ProductID FROM tbl_product_master WHERE Upc_Code='" + SqlValue(dr["Upc_Code"].ToString()) + "' AND StoreID=" + dr["StoreID"].ToString() + " ORDER BY ProductID DESC LIMIT 1;";

                    DataSet _dsLast = new DataSet();
                    _dsLast = objDAL.DataSet_return(Query11);
                    if (_dsLast.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr2 in _dsLast.Tables[0].Rows)
                        {
                            // Links the store to the master row found above. The staged salePrice
                            // is written unquoted, as a numeric literal.
                            string QueryP = " INSERT INTO tbl_product_store_master (StoreID, CategoryID, BrandID,ProductID,Upc_Code,SalePrice,Size,Status)"
                             + "VALUES (" + dr["StoreID"].ToString() + ", " + cat.ToString() + ", " + brand.ToString() + "," + dr2["ProductID"].ToString() + ",'" + SqlValue(dr["Upc_Code"].ToString()) + "'," + dr["salePrice"].ToString() + ",'" +
                             SqlValue(dr["Size"].ToString()) + "'," + 1.ToString() + ");";
                            objDAL.ExecuteNonQuery_IUD(QueryP);
                        }
                    }
                    #endregion
                    // Status is set only inside the loop. When no staged row matches, the response
                    // keeps whatever ResponseConform holds when constructed.
                    objRetuen.status = "Success";
                    objRetuen.errorMessage = "Record Updated Successfully !!";
                }
            }
            return objRetuen;
        }
        /// <summary>
        /// UPDATE PRODUCT NAME 
        /// </summary>
        /// <param name="_ProductID"></param>
        /// <param name="Proname"></param>
        /// <returns></returns>
        public ResponseConform UpdateProductName(int _ProductID, string Proname,string size)
        {
            ResponseConform objRetuen = new ResponseConform();
            // Changes name and size together, for an active product only. Proname.ToString throws
            // if Proname is null, while a null size is written as an empty string through
            // SqlValue.
            string Query = "Update tbl_product_master set Product_Name='" + SqlValue(Proname.ToString()) + "', size = '"+SqlValue(size)+"'  where ProductID=" + _ProductID.ToString() + " and Status=1";
            objDAL.ExecuteNonQuery_IUD(Query);
            objRetuen.status = "Success";
            objRetuen.errorMessage = "Record Updated Successfully !!";
            return objRetuen;
        }

        /// <summary>
        /// GET PRODUCT LIST BY UPC
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public _AdminProduct GetProductListbyupc(string id)
        {
            var ObjRe = new _AdminProduct();

            // Reads only active rows with exactly this UPC. When several match, each iteration
            // replaces ObjRe, so the returned object describes the last row.
            string Query = "Select * from tbl_product_master  where Status=1 and Upc_Code='" + SqlValue(id) + "'";
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(Query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminProduct();
                    ObjRe.ProductID = dr["ProductID"].ToString();
                    ObjRe.Upc_Code = dr["Upc_Code"].ToString();
                    ObjRe.CategoryID = dr["CategoryID"].ToString();
                    // The category name comes from a separate query per row. Convert.ToInt64
                    // throws if the CategoryID column is null or empty.
                    Query = "Select Category_Name from tbl_category_master where CategoryID=" + Convert.ToInt64(dr["CategoryID"].ToString()).ToString();
                    DataSet _ds2 = new DataSet();
                    _ds2 = objDAL.DataSet_return(Query);
                    if (_ds2.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr2 in _ds2.Tables[0].Rows)
                        {
                            ObjRe.CategoryName = dr2["Category_Name"].ToString();
                        }
                    }
                    ObjRe.BrandID = dr["BrandID"].ToString();
                    // The brand lookup is skipped for an empty or zero BrandID and BrandName is
                    // set to empty, so products without a brand still load.
                    if (ObjRe.BrandID != "" && ObjRe.BrandID != null && ObjRe.BrandID != "0")
                    {
                        Query = "Select BrandName from tbl_brand_masterr where BrandID=" + Convert.ToInt64(dr["BrandID"].ToString()).ToString();
                        DataSet _ds3 = new DataSet();
                        _ds3 = objDAL.DataSet_return(Query);
                        if (_ds3.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr3 in _ds3.Tables[0].Rows)
                            {
                                ObjRe.BrandName = dr3["BrandName"].ToString();
                            }
                        }
                    }
                    else
                    {
                        ObjRe.BrandName = "";
                    }
                    ObjRe.ProductName = dr["Product_Name"].ToString();
                    ObjRe.SmallDesc = dr["Description_Small"].ToString();
                    ObjRe.DetailDesc = dr["Description_Detail"].ToString(); 
                    ObjRe.Size = dr["Size"].ToString();
                    ObjRe.Status = dr["Status"].ToString();
                    ObjRe.ImagePath = dr["ImagePath"].ToString();
                    // Status first receives the row's Status column and is then overwritten with
                    // "Success". Callers therefore see Success or Failed here, never the stored
                    // status value.
                    ObjRe.Status = "Success";
                }
            }
            else
            {
                ObjRe.Status = "Failed";
            }
            return ObjRe;
        }

        /// <summary>
        /// GET ADMIN ADD ITEM TABLE 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<_AdminGetNewAddedItems> GetProductItemList(long id)
        {
            var ObjRe = new _AdminGetNewAddedItems();
            var myList = new List<_AdminGetNewAddedItems>();
            string Query = string.Empty;
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@ID", id));
            _ds = new DataSet();
            // Rows come from SP_GetItemByCatID with id as @ID. Category and brand names are then
            // looked up per row, so a list of n items costs 2n further queries.
            _ds = objDAL.SP_DataSet_return("SP_GetItemByCatID", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminGetNewAddedItems();
                    ObjRe.ProductID = dr["ProductID"].ToString();
                    ObjRe.Upc_Code = dr["Upc_Code"].ToString();
                    ObjRe.CategoryID = dr["CategoryID"].ToString();
                    Query = "Select Category_Name from tbl_category_master where CategoryID=" + Convert.ToInt64(dr["CategoryID"].ToString()).ToString();
                    DataSet _ds2 = new DataSet();
                    _ds2 = objDAL.DataSet_return(Query);
                    if (_ds2.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr2 in _ds2.Tables[0].Rows)
                        {
                            ObjRe.CategoryName = dr2["Category_Name"].ToString();
                        }
                    }
                    ObjRe.BrandID = dr["BrandID"].ToString();
                    // Unlike GetProductListbyupc, this brand lookup has no guard, so a row whose
                    // BrandID is null or empty makes Convert.ToInt64 throw.
                    Query = "Select BrandName from tbl_brand_masterr where BrandID=" + Convert.ToInt64(dr["BrandID"].ToString()).ToString();
                    DataSet _ds3 = new DataSet();
                    _ds3 = objDAL.DataSet_return(Query);
                    if (_ds3.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr3 in _ds3.Tables[0].Rows)
                        {
                            ObjRe.BrandName = dr3["BrandName"].ToString();
                        }
                    }
                    ObjRe.ProductName = dr["Product_Name"].ToString();
                    ObjRe.SmallDesc = dr["Description_Small"].ToString();
                    ObjRe.DetailDesc = dr["Description_Detail"].ToString();
                    ObjRe.Size = dr["Size"].ToString();
                    ObjRe.Status = dr["Status"].ToString();
                    ObjRe.ImagePath = dr["ImagePath"].ToString();
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }

        /// <summary>
        /// GET  NEW ADDED ITEM DETAIL LIST
        /// </summary>
        /// <returns></returns>
        public List<_AdminGetNewAddedItems> GetNewAddItemDetailList()
        {
            var ObjRe = new _AdminGetNewAddedItems();
            var myList = new List<_AdminGetNewAddedItems>();
            _objListParam = new List<MySqlParameter>();
            _ds = new DataSet();
            // SP_GetNewAddItemDetailList takes no parameters, so an empty array is passed.
            // Category and brand stay as ids here; only the store name comes back as text.
            _ds = objDAL.SP_DataSet_return("SP_GetNewAddItemDetailList", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminGetNewAddedItems();
                    // Convert.ToInt64 on a DBNull StoreID throws InvalidCastException, so every
                    // row the procedure returns must carry a store.
                    ObjRe.StoreID = Convert.ToInt64(dr["StoreID"]);
                    ObjRe.ProductID = dr["ProductID"].ToString();
                    ObjRe.Upc_Code = dr["Upc_Code"].ToString();
                    ObjRe.CategoryID = dr["CategoryID"].ToString();                   
                    ObjRe.StoreNAme = dr["StoreName"].ToString();
                    ObjRe.BrandID = dr["BrandID"].ToString();                   
                    ObjRe.ProductName = dr["Product_Name"].ToString();
                    ObjRe.SmallDesc = dr["Description_Small"].ToString();
                    ObjRe.DetailDesc = dr["Description_Detail"].ToString();
                    ObjRe.Size = dr["Size"].ToString();
                    ObjRe.Status = dr["Status"].ToString();
                    ObjRe.ImagePath = dr["ImagePath"].ToString();
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }

        /// <summary>
        /// GET STORE LIST OF NEW ADD ITEM
        /// </summary>
        /// <returns></returns>
        public List<_AdminGetStoreListofNewAddedItems> GetStoreListofNewAddItemList()
        {
            var ObjRe = new _AdminGetStoreListofNewAddedItems();
            var myList = new List<_AdminGetStoreListofNewAddedItems>();
            _objListParam = new List<MySqlParameter>();
            _ds = new DataSet();
            // Produces one entry per row of the procedure, with TotalItemCount kept as the text
            // the database returned.
            _ds = objDAL.SP_DataSet_return("SP_GetStoreListofNewAddItemList", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminGetStoreListofNewAddedItems();
                    ObjRe.StoreID = Convert.ToInt64(dr["StoreID"]);
                    ObjRe.TotalItemCount = dr["TotalItemCount"].ToString();
                    ObjRe.StoreNAme = dr["StoreName"].ToString();
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }
        /// <summary>
        /// GET PRODUCT LIST FOR MOVE PRODUCT
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<_AdminGetNewAddedItems> GetItemPoductList(long id)
        {
            var ObjRe = new _AdminGetNewAddedItems();
            var myList = new List<_AdminGetNewAddedItems>();
            string Query = string.Empty;
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@ID", id));
            _ds = new DataSet();
            // Uses the same procedure and per-row lookups as GetProductList, but maps onto
            // _AdminGetNewAddedItems and does not read GalleryFolder.
            _ds = objDAL.SP_DataSet_return("GetProductByCatID", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminGetNewAddedItems();
                    ObjRe.ProductID = dr["ProductID"].ToString();
                    ObjRe.Upc_Code = dr["Upc_Code"].ToString();
                    ObjRe.CategoryID = dr["CategoryID"].ToString();
                    Query = "Select Category_Name from tbl_category_master where CategoryID=" + Convert.ToInt64(dr["CategoryID"].ToString()).ToString();
                    DataSet _ds2 = new DataSet();
                    _ds2 = objDAL.DataSet_return(Query);
                    if (_ds2.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr2 in _ds2.Tables[0].Rows)
                        {
                            ObjRe.CategoryName = dr2["Category_Name"].ToString();
                        }
                    }
                    ObjRe.BrandID = dr["BrandID"].ToString();
                    Query = "Select BrandName from tbl_brand_masterr where BrandID=" + Convert.ToInt64(dr["BrandID"].ToString()).ToString();
                    DataSet _ds3 = new DataSet();
                    _ds3 = objDAL.DataSet_return(Query);
                    if (_ds3.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr3 in _ds3.Tables[0].Rows)
                        {
                            ObjRe.BrandName = dr3["BrandName"].ToString();
                        }
                    }
                    ObjRe.ProductName = dr["Product_Name"].ToString();
                    ObjRe.SmallDesc = dr["Description_Small"].ToString();
                    ObjRe.DetailDesc = dr["Description_Detail"].ToString();
                    ObjRe.Size = dr["Size"].ToString();
                    ObjRe.Status = dr["Status"].ToString();
                    ObjRe.ImagePath = dr["ImagePath"].ToString();
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }
        /// <summary>
        /// GET PRODUCT LIST
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<_AdminProduct> GetProductList(long id)
        {
            var ObjRe = new _AdminProduct();
            var myList = new List<_AdminProduct>();
            string Query = string.Empty;
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@ID", id));
            _ds = new DataSet();
            // Reads products for the given id through GetProductByCatID and resolves category and
            // brand names one row at a time, as GetItemPoductList does, and also carries
            // GalleryFolder.
            _ds = objDAL.SP_DataSet_return("GetProductByCatID", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminProduct();
                    ObjRe.ProductID = dr["ProductID"].ToString();
                    ObjRe.Upc_Code = dr["Upc_Code"].ToString();
                    ObjRe.CategoryID = dr["CategoryID"].ToString();
                    Query = "Select Category_Name from tbl_category_master where CategoryID=" + Convert.ToInt64(dr["CategoryID"].ToString()).ToString();
                    DataSet _ds2 = new DataSet();
                    _ds2 = objDAL.DataSet_return(Query);
                    if (_ds2.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr2 in _ds2.Tables[0].Rows)
                        {
                            ObjRe.CategoryName = dr2["Category_Name"].ToString();
                        }
                    }
                    ObjRe.BrandID = dr["BrandID"].ToString();
                    Query = "Select BrandName from tbl_brand_masterr where BrandID=" + Convert.ToInt64(dr["BrandID"].ToString()).ToString();
                    DataSet _ds3 = new DataSet();
                    _ds3 = objDAL.DataSet_return(Query);
                    if (_ds3.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr3 in _ds3.Tables[0].Rows)
                        {
                            ObjRe.BrandName = dr3["BrandName"].ToString();
                        }
                    }
                    ObjRe.ProductName = dr["Product_Name"].ToString();
                    ObjRe.SmallDesc = dr["Description_Small"].ToString();
                    ObjRe.DetailDesc = dr["Description_Detail"].ToString();
                    ObjRe.Size = dr["Size"].ToString();
                    ObjRe.Status = dr["Status"].ToString();
                    ObjRe.ImagePath = dr["ImagePath"].ToString();
                    ObjRe.GalleryFolder = dr["GalleryFolder"].ToString();
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }
        /// <summary>
        /// SET UTPLOAD BULK IMAGE
        /// </summary>
        /// <param name="_objin"></param>
        /// <returns></returns>
        public List<_AdminUploadImage> GetUploadImageList(_AdminUploadImage _objin)
        {
            var ObjRe = new _AdminUploadImage();
            var myList = new List<_AdminUploadImage>();
            string GetPrdSrt = string.Empty;
            string strUPC = string.Empty;
            string strprodct = string.Empty;

            #region

            // Each filter is appended as an AND clause after the base WHERE 1=1. A category or
            // brand that is empty, null or "0" means no filter on that field.
            if (_objin.CategoryID != string.Empty && _objin.CategoryID != null && _objin.CategoryID != "0")
            {
                GetPrdSrt = GetPrdSrt + " and tbl_product_master.CategoryID = '" + SqlValue(_objin.CategoryID) + "'";
            }
            if (_objin.BrandID != string.Empty && _objin.BrandID != null && _objin.BrandID != "0")
            {
                GetPrdSrt = GetPrdSrt + " and tbl_product_master.BrandID = '" + SqlValue(_objin.BrandID) + "'";
            }
            // Search text is cleaned by removing punctuation, not escaped, and then placed inside
            // LIKE '%...%'. For example, "Red (Large), 2-pack" becomes "Red Large 2-pack". A
            // double space is replaced once per pass, so three spaces shrink to two, not one.
            if (_objin.ProductName != string.Empty && _objin.ProductName != null)
            {
                string strproduct = _objin.ProductName;
                strproduct = strproduct.Replace("  ", " ");
                strproduct = strproduct.Replace(";", "");
                strproduct = strproduct.Replace("'", "");
                strproduct = strproduct.Replace("(", "");
                strproduct = strproduct.Replace(")", "");
                strproduct = strproduct.Replace("\"", "");
                strproduct = strproduct.Replace("/", "");
                strproduct = strproduct.Replace("\\", "");
                strproduct = strproduct.Replace(",", "");
                strproduct = strproduct.Replace(".", "");
                strproduct = strproduct.Replace("[", "");
                strproduct = strproduct.Replace("]", "");
                strproduct = strproduct.Replace("&", "");
                strproduct = strproduct.Replace("*", "");
                strproduct = strproduct.Replace("@", "");
                strproduct = strproduct.Replace("#", "");
                strproduct = strproduct.Replace("!", "");
                strproduct = strproduct.Replace("$", "");
                strproduct = strproduct.Replace("%", "");
                strproduct = strproduct.Replace("^", "");


                _objin.ProductName = strproduct;
                strUPC = strUPC + " and tbl_product_master.Product_Name like '%" + _objin.ProductName + "%'";

            }
            // The date range applies only when both FromDate and ToDate are given, and a single
            // bound means no date filter. Each bound is parsed by Convert.ToDateTime under the
            // current culture and compared with the date part of Create_date, inclusive at both
            // ends.
            if (_objin.FromDate != null && _objin.FromDate != ""  && _objin.FromDate != string.Empty)
            {
                if (_objin.ToDate != null && _objin.ToDate != ""  && _objin.ToDate != string.Empty)
                {
                    GetPrdSrt = GetPrdSrt + " and  date(tbl_product_master.Create_date) >= '" + string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(_objin.FromDate)) +
                        "' and date(tbl_product_master.Create_date) <='" + string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(_objin.ToDate)) + "'";
                }
            }
            // A UPC search matches Upc_Code or LUpc_Code as a substring, after the same
            // punctuation removal as the name.
            if (!string.IsNullOrEmpty(_objin.Upc_Code))
            {
                string str = _objin.Upc_Code;
                str = str.Replace("  ", " ");
                str = str.Replace(";", "");
                str = str.Replace("'", "");
                str = str.Replace("(", "");
                str = str.Replace(")", "");
                str = str.Replace("\"", "");
                str = str.Replace("/", "");
                str = str.Replace("\\", "");
                str = str.Replace(",", "");
                str = str.Replace(".", "");
                str = str.Replace("[", "");
                str = str.Replace("]", "");
                str = str.Replace("&", "");
                str = str.Replace("*", "");
                str = str.Replace("@", "");
                str = str.Replace("#", "");
                str = str.Replace("!", "");
                str = str.Replace("$", "");
                str = str.Replace("%", "");
                str = str.Replace("^", "");
                _objin.Upc_Code = str;

                strUPC = strUPC + " and (tbl_product_master.Upc_Code like '%" + _objin.Upc_Code +
                    "%' or tbl_product_master.LUpc_Code like '%" + _objin.Upc_Code + "%')";

            }

            #endregion
            string Query = "";
            // The inner join drops products whose CategoryID has no category row. The left join
            // keeps products without a brand, whose BrandName then maps to an empty string.
            Query = "select  tbl_category_master.Category_Name , tbl_brand_masterr.brandname, tbl_product_master.* from tbl_product_master " +
            " inner join tbl_category_master  on tbl_category_master.CategoryID = tbl_product_master.CategoryID " +
            " left join tbl_brand_masterr  on tbl_brand_masterr.BrandID =  tbl_product_master.BrandID " +
               " where 1=1 " + GetPrdSrt + strUPC + " ";
            // Without a UPC search, only rows whose ImagePath equals a single space or is null are
            // listed. A UPC search lists matches whether or not they have an image.
            if (string.IsNullOrEmpty(_objin.Upc_Code))
                Query += " and (tbl_product_master.ImagePath =' ' or tbl_product_master.ImagePath is null)";

            Query += " order by tbl_product_master.Create_date desc";
            _ds = new System.Data.DataSet();
            _ds = objDAL.DataSet_return(Query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminUploadImage();
                    ObjRe.ProductID = dr["ProductID"].ToString();
                    ObjRe.Upc_Code = dr["Upc_Code"].ToString();
                    ObjRe.BrandID = dr["BrandID"].ToString();
                    ObjRe.CategoryID = dr["CategoryID"].ToString();
                    ObjRe.ProductName = dr["Product_Name"].ToString();
                    ObjRe.ImagePath = dr["ImagePath"].ToString();
                    ObjRe.CategoryName = dr["Category_Name"].ToString();
                    ObjRe.BrandName = dr["BrandName"].ToString();
                    ObjRe.Size = dr["Size"].ToString();
                    // Create_date is turned into text, parsed back and shown as MM/dd/yyyy; a null
                    // date gives an empty string.
                    ObjRe.CreateDate = string.IsNullOrEmpty(Convert.ToString(dr["Create_date"])) ? "" : string.Format("{0:MM/dd/yyyy}", Convert.ToDateTime(Convert.ToString(dr["Create_date"])));
                    myList.Add(ObjRe);
                }

            }
            return myList;

        }
        /// <summary>
        /// UPDATE BUlK IMAGE
        /// </summary>
        /// <param name="_obj"></param>
        /// <returns></returns>
        public List<_AdminUploadImage> UpdateImage(_AdminUploadImage _obj)
        {
            var ObjRe = new _AdminUploadImage();
            var myList = new List<_AdminUploadImage>();
            string Query = string.Empty;
            string GetPrdSrt = string.Empty;
            // Sets the image on every row sharing the UPC, active or not. The statement runs
            // through DataSet_return, and the method returns an empty list in all cases.
            Query = "Update tbl_product_master set ImagePath='" + SqlValue(_obj.ImagePath) + "' where Upc_Code='" + SqlValue(_obj.Upc_Code) + "'";
            _ds = new System.Data.DataSet();
            _ds = objDAL.DataSet_return(Query);
            return myList;
        }

        /// <summary>
        /// GET LIST OF STORE FOR PARTICULAR UPC
        /// USED IN ADMIN STORE UPLOADED ITEMS
        /// </summary>
        /// <param name="upc"></param>
        /// <returns></returns>
        public Response<mStoreMaster> GetUpcUsedInStore(string upc)
        {
            Response<mStoreMaster> obj_replay = new Response<mStoreMaster>();
            objDAL = new MySqlHelper();
            try
            {
                // DISTINCT on store id and name gives one entry per store holding the UPC, however
                // many store rows it has there. The UPC is trimmed first, and a null upc throws
                // inside the try and ends as an Error response.
                string sql = "select distinct(sm.storeid) StoreId,StoreName from tbl_product_store_master psm Inner Join tbl_storemaster sm on sm.storeid=psm.storeid where upc_Code='" + SqlValue(upc.Trim()) + "'";
                System.Data.DataTable table = new System.Data.DataTable();
                table = objDAL.DataTable_return(sql);
                if (table.Rows.Count > 0)
                {
                    // _objReturn is created only when rows exist. A UPC used in no store therefore
                    // returns Success with _objReturn left as Response<mStoreMaster> constructs
                    // it.
                    obj_replay._objReturn = new List<mStoreMaster>();
                    foreach (DataRow row in table.Rows)
                    {
                        mStoreMaster stboj = new mStoreMaster();
                        stboj.StoreID = Convert.ToString(row["StoreId"]);
                        stboj.StoreName = Convert.ToString(row["StoreName"]);
                        obj_replay._objReturn.Add(stboj);
                    }
                }
                obj_replay.status = "Success";
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntry("AdminProductDetails", "GetUpcUsedInStore", ex.Message, "0", "0", "Admin");
                obj_replay.errorMessage = "Something Went Wrong";
                obj_replay.status = "Error";
            }
            return obj_replay;
        }

        /// <summary>
        /// used for fetch product data according to upc
        /// </summary>
        /// <param name="upc"></param>
        /// <returns></returns>
        public List<_AdminProduct> GetItemListFromUpc(string upc)
        {
            var ObjRe = new _AdminProduct();
            var myList = new List<_AdminProduct>();
            #region for trim string
            // Removes the same punctuation set as GetUploadImageList, so "012.345" is searched as
            // "012345". A null upc throws a NullReferenceException on the first Replace.
            string str = upc;
            str = str.Replace("  ", " ");
            str = str.Replace(";", "");
            str = str.Replace("'", "");
            str = str.Replace("(", "");
            str = str.Replace(")", "");
            str = str.Replace("\"", "");
            str = str.Replace("/", "");
            str = str.Replace("\\", "");
            str = str.Replace(",", "");
            str = str.Replace(".", "");
            str = str.Replace("[", "");
            str = str.Replace("]", "");
            str = str.Replace("&", "");
            str = str.Replace("*", "");
            str = str.Replace("@", "");
            str = str.Replace("#", "");
            str = str.Replace("!", "");
            str = str.Replace("$", "");
            str = str.Replace("%", "");
            str = str.Replace("^", "");
            upc = str;

               #endregion  

            string Query = "";
            // The cleaned UPC must equal Upc_Code exactly; there is no LIKE and no LUpc_Code
            // match. No Status filter applies, so inactive products appear as well, ordered by
            // name.
            Query = "select  tbl_category_master.Category_Name , tbl_brand_masterr.brandname, tbl_product_master.* from tbl_product_master " +
            " inner join tbl_category_master  on tbl_category_master.CategoryID = tbl_product_master.CategoryID " +
            " left join tbl_brand_masterr  on tbl_brand_masterr.BrandID =  tbl_product_master.BrandID " +
               " where tbl_product_master.Upc_Code='" + upc + "' "+
               " order by tbl_product_master.Product_Name";
             
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(Query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminProduct();
                    ObjRe.ProductID = dr["ProductID"].ToString();
                    ObjRe.Upc_Code = dr["Upc_Code"].ToString();
                    ObjRe.BrandID = dr["BrandID"].ToString();
                    ObjRe.CategoryID = dr["CategoryID"].ToString();
                    ObjRe.ProductName = dr["Product_Name"].ToString();
                    ObjRe.SmallDesc = dr["Description_Small"].ToString();
                    ObjRe.DetailDesc = dr["Description_Detail"].ToString();
                    ObjRe.Size = dr["Size"].ToString();
                    ObjRe.Status = dr["Status"].ToString();
                    ObjRe.ImagePath = dr["ImagePath"].ToString();
                    ObjRe.CategoryName = dr["Category_Name"].ToString();
                    ObjRe.BrandName = dr["BrandName"].ToString();
                    ObjRe.GalleryFolder = dr["GalleryFolder"].ToString();
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }

        /// <summary>
        /// GET PRODUCT LIST ACCORDING TO CTEGORY AND SIZE
        /// </summary>
        /// <param name="catID"></param>
        /// <param name="BrandID"></param>
        /// <returns></returns>
        public List<_AdminProduct> GetProductSize(string catID,string BrandID)
        {
            var ObjRe = new _AdminProduct();
            var myList = new List<_AdminProduct>();
            string BrandcllSP = string.Empty;
            // A BrandID of "0" drops the brand condition and lists every brand in the category.
            // Any other value, including an empty one, is matched as a quoted string.
            if (BrandID != "0")
            {
                BrandcllSP = " and tbl_product_master.BrandID='" + SqlValue(BrandID) + "'";
            }
            string Query = "";

            // Returns only products whose size equals a single space or is null, restricted to the
            // given category.
            Query = "select  tbl_category_master.Category_Name , tbl_brand_masterr.brandname, tbl_product_master.* from tbl_product_master " +
            " inner join tbl_category_master  on tbl_category_master.CategoryID = tbl_product_master.CategoryID " +
            " left join tbl_brand_masterr  on tbl_brand_masterr.BrandID =  tbl_product_master.BrandID " +
               " where (tbl_product_master.size =' ' or tbl_product_master.size is null) and tbl_product_master.categoryid='" + SqlValue(catID) + "'" + BrandcllSP;
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(Query);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminProduct();
                    ObjRe.ProductID = dr["ProductID"].ToString();
                    ObjRe.Upc_Code = dr["Upc_Code"].ToString();
                    ObjRe.BrandID = dr["BrandID"].ToString();
                    ObjRe.CategoryID = dr["CategoryID"].ToString();
                    ObjRe.ProductName = dr["Product_Name"].ToString();
                    ObjRe.SmallDesc = dr["Description_Small"].ToString();
                    ObjRe.DetailDesc = dr["Description_Detail"].ToString();
                    ObjRe.Size = dr["Size"].ToString();
                    ObjRe.Status = dr["Status"].ToString();
                    ObjRe.ImagePath = dr["ImagePath"].ToString();
                    ObjRe.CategoryName = dr["Category_Name"].ToString();
                    ObjRe.BrandName = dr["BrandName"].ToString();
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }

        /// <summary>
        /// USED GET LIST FOR MOVE PRODUCT
        /// </summary>
        /// <param name="_catID"></param>
        /// <param name="_brandID"></param>
        /// <param name="isNewItem"></param>
        /// <returns></returns>
        public List<_AdminProduct> GetItemListForMovePRoduct(Int64 _catID, Int64 _brandID, int isNewItem)
        {
            var ObjRe = new _AdminProduct();
            var myList = new List<_AdminProduct>();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@catID", _catID));
            _objListParam.Add(new MySqlParameter("@brandID", _brandID));
            _objListParam.Add(new MySqlParameter("@IsNewItem", isNewItem));
            _ds = new System.Data.DataSet();
            // All filtering happens in SP_GEtItemForMove, which receives category, brand and
            // isNewItem. Its rows must carry Category_Name, BrandName and GalleryFolder alongside
            // the product columns.
            _ds = objDAL.SP_DataSet_return("SP_GEtItemForMove", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminProduct();
                    ObjRe.ProductID = dr["ProductID"].ToString();
                    ObjRe.Upc_Code = dr["Upc_Code"].ToString();
                    ObjRe.BrandID = dr["BrandID"].ToString();
                    ObjRe.CategoryID = dr["CategoryID"].ToString();
                    ObjRe.ProductName = dr["Product_Name"].ToString();
                    ObjRe.SmallDesc = dr["Description_Small"].ToString();
                    ObjRe.DetailDesc = dr["Description_Detail"].ToString();
                    ObjRe.Size = dr["Size"].ToString();
                    ObjRe.Status = dr["Status"].ToString();
                    ObjRe.ImagePath = dr["ImagePath"].ToString();
                    ObjRe.CategoryName = dr["Category_Name"].ToString();
                    ObjRe.BrandName = dr["BrandName"].ToString();
                    ObjRe.GalleryFolder = dr["GalleryFolder"].ToString();
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }

        /// <summary>
        /// USED GET LIST FOR MOVE PRODUCT
        /// </summary>
        /// <param name="_catID"></param>
        /// <param name="_brandID"></param>
        /// <param name="isNewItem"></param>
        /// <returns></returns>
        public List<_AdminProduct> GetNonBrandProduct(Int64 _catID, Int64 _brandID, int isNewItem)
        {
            var ObjRe = new _AdminProduct();
            var myList = new List<_AdminProduct>();
            _ds = new DataSet();
            // The SQL text comes from StrQuery._query3, given the category and brand ids as
            // strings. The result must include Category_Name, BrandName and VerifyFlag for the
            // mapping below.
            _ds = objDAL.DataSet_return(StrQuery._query3(_catID.ToString(), _brandID.ToString()));
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminProduct();
                    ObjRe.ProductID = dr["ProductID"].ToString();
                    ObjRe.Upc_Code = dr["Upc_Code"].ToString();
                    ObjRe.BrandID = dr["BrandID"].ToString();
                    ObjRe.CategoryID = dr["CategoryID"].ToString();
                    ObjRe.ProductName = dr["Product_Name"].ToString();
                    ObjRe.SmallDesc = dr["Description_Small"].ToString();
                    ObjRe.DetailDesc = dr["Description_Detail"].ToString();
                    ObjRe.Size = dr["Size"].ToString();
                    ObjRe.Status = dr["Status"].ToString();
                    ObjRe.ImagePath = dr["ImagePath"].ToString();
                    ObjRe.CategoryName = dr["Category_Name"].ToString();
                    ObjRe.BrandName = dr["BrandName"].ToString();
                    // Convert.ToString turns a null VerifyFlag into an empty string instead of
                    // throwing.
                    ObjRe.VerifiedFlag = Convert.ToString(dr["VerifyFlag"]);
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }

        /// <summary>
        /// GET NEW ADDED ITEM LIST
        /// </summary>
        /// <returns></returns>
        public List<_AdminGetNewAddedItems> GetNewAddedItemListDetails()
        {
            var ObjRe = new _AdminGetNewAddedItems();
            var myList = new List<_AdminGetNewAddedItems>();
            _objListParam = new List<MySqlParameter>();
            _ds = new System.Data.DataSet();
            // Takes no parameters. Unlike GetNewAddItemDetailList, these rows already carry
            // category and brand names along with StoreName, and StoreID is not read.
            _ds = objDAL.SP_DataSet_return("Sp_Admin_GetAllNewAddeddItems", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminGetNewAddedItems();
                    ObjRe.ProductID = dr["ProductID"].ToString();
                    ObjRe.Upc_Code = dr["Upc_Code"].ToString();
                    ObjRe.BrandID = dr["BrandID"].ToString();
                    ObjRe.CategoryID = dr["CategoryID"].ToString();
                    ObjRe.ProductName = dr["Product_Name"].ToString();
                    ObjRe.SmallDesc = dr["Description_Small"].ToString();
                    ObjRe.DetailDesc = dr["Description_Detail"].ToString();
                    ObjRe.Size = dr["Size"].ToString();
                    ObjRe.Status = dr["Status"].ToString();
                    ObjRe.ImagePath = dr["ImagePath"].ToString();
                    ObjRe.CategoryName = dr["Category_Name"].ToString();
                    ObjRe.BrandName = dr["BrandName"].ToString();
                    ObjRe.StoreNAme = dr["StoreName"].ToString();
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }

        /// <summary>
        /// GET SIZE DETAILS OBJECT
        /// </summary>
        /// <returns></returns>
        public List<_AdminSize> SizeList()
        {
            var ObjRe = new _AdminSize();
            var myList = new List<_AdminSize>();
            _objListParam = new List<MySqlParameter>();
            _ds = new System.Data.DataSet();
            // The column is read as Descripation with that exact spelling; a different name in the
            // procedure output would make this indexer throw.
            _ds = objDAL.SP_DataSet_return("SP_Size_GetSizeList", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminSize();
                    ObjRe.Description = dr["Descripation"].ToString();
                    ObjRe.SizeName = dr["SizeName"].ToString();
                    ObjRe.ID = dr["ID"].ToString();
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }

        /// <summary>
        ///  THIS FUNCTION IS USED FOR GET ADMIN SIZE DETAILS BY ID 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<_AdminSize> SizeListByID(long id)
        {
            var ObjRe = new _AdminSize();
            var myList = new List<_AdminSize>();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@ID", id));
            _ds = new System.Data.DataSet();
            // Returns a list even though one id is requested; an unknown id yields an empty list.
            _ds = objDAL.SP_DataSet_return("SP_Size_GetSizeByID", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    ObjRe = new _AdminSize();
                    ObjRe.Description = dr["Descripation"].ToString();
                    ObjRe.SizeName = dr["SizeName"].ToString();
                    ObjRe.ID = dr["ID"].ToString();
                    myList.Add(ObjRe);
                }
            }
            return myList;
        }

        /// <summary>
        /// DELETE SIZE 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ResponseConform DeleteSize(Int64 id)
        {
            ResponseConform objRetuen = new ResponseConform();
            _AdminSize ObjRe = new _AdminSize();
            var myList = new List<_AdminSize>();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@ID", id));
            // The value SP_Responce_return gives back is not inspected, so Success is reported
            // whenever no exception is thrown. Products that already use the size are not changed
            // here.
            objDAL.SP_Responce_return("SP_Size_DeleteSize", _objListParam.ToArray());
            objRetuen.status = "Success";
            objRetuen.errorMessage = "Record Deleted Successfully !!";
            return objRetuen;
        }

        /// <summary>
        /// INSERT SIZE 
        /// </summary>
        /// <param name="objInput"></param>
        /// <returns></returns>
        public ResponseConform InsertSize(_AdminSize objInput)
        {
            ResponseConform objRetuen = new ResponseConform();
            _AdminSize ObjRe = new _AdminSize();
            var myList = new List<_AdminSize>();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@SizeName", objInput.SizeName));
            _objListParam.Add(new MySqlParameter("@description", objInput.Description));
            // Name and description are passed as parameters, so no escaping happens here. Success
            // is returned on any call that does not throw, whether or not the procedure inserted a
            // row.
            objDAL.SP_Responce_return("SP_Size_InsertSize", _objListParam.ToArray());
            objRetuen.status = "Success";
            objRetuen.errorMessage = "Record Saved Successfully !!";
            return objRetuen;
        }

        /// <summary>
        /// UPDATE SIZE
        /// </summary>
        /// <param name="objInput"></param>
        /// <returns></returns>
        public ResponseConform UpdateSize(_AdminSize objInput)
        {
            ResponseConform objRetuen = new ResponseConform();
            _AdminSize ObjRe = new _AdminSize();
            var myList = new List<_AdminSize>();
            string strOldsize = "";
            // The old size name must be read before SP_Size_UpdateSIze runs. Afterwards the master
            // row holds the new name, and the product rows could no longer be matched.
            string StrQuery = "Select * from tbl_size_master where ID='" + SqlValue(objInput.ID) + "';";
            _ds = new DataSet();
            _ds = objDAL.DataSet_return(StrQuery);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    strOldsize = dr["SizeName"].ToString();
                }
            }
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("@ID", Convert.ToInt32(objInput.ID)));
            _objListParam.Add(new MySqlParameter("@SizeName", objInput.SizeName));
            _objListParam.Add(new MySqlParameter("@Description", objInput.Description));

            objDAL.SP_Responce_return("SP_Size_UpdateSIze", _objListParam.ToArray());        
            // Product and store rows holding the old size text are renamed in one call that
            // carries two statements. Renaming 12oz to 12 oz rewrites every such row stored as
            // 12oz. If the ID was not found, strOldsize stays empty and rows with an empty Size
            // are renamed instead.
            string QryProductst = "update tbl_product_master set Size='"+SqlValue(objInput.SizeName)+"' where Size='"+SqlValue(strOldsize)+"';";
            QryProductst += " update tbl_product_store_master set Size='" + SqlValue(objInput.SizeName) + "' where Size='" + SqlValue(strOldsize) + "'";
            objDAL.ExecuteNonQuery_IUD(QryProductst);
            objRetuen.status = "Success";
            objRetuen.errorMessage = "Record Saved Successfully !!";
            return objRetuen;
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQL string literal
        /// </summary>
        private static string SqlValue(string value)
        {
            // Null becomes an empty string before escaping, so a missing field is written as ''.
            // The global:: prefix names the MySql connector's MySqlHelper explicitly, whatever
            // other MySqlHelper the namespace makes visible.
            return global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? "");
        }

        /// <summary>
        /// Keeps only the numeric entries of a comma separated id list
        /// </summary>
        private static string SqlIdList(string ids)
        {
            List<string> parts = new List<string>();
            // Each comma-separated entry is trimmed and parsed as a long; failures are dropped and
            // successes are printed again. For example, " 007, x,12" becomes "7,12", and null or
            // empty input gives an empty string.
            foreach (string part in (ids ?? "").Split(','))
            {
                long value;
                if (long.TryParse(part.Trim(), out value))
                    parts.Add(value.ToString());
            }
            return string.Join(",", parts);
        }
    }
}
