/*
 * Builds one SQL UPDATE that writes a product's sale flag, flat and percentage discounts and sale
 * date range to tbl_product_store_master, runs it, and reports the outcome on the same model it
 * received. Text fields are parsed first, so values that do not parse reach the query as zero or
 * NULL and do not stop the update.
 */
using Allarel.Models.StoreDetals;
using System;
using Allarel.Models;

namespace Allarel.BL
{
    public class BL_ProductOnSale
    {
        public ProductOnSaleModel SaveProductOnSale(ProductOnSaleModel _objInput)
        {
            MySqlHelper helper = new MySqlHelper();


            int Is_In_Sale = _objInput.Is_In_Sale ? 1 : 0;

            decimal Discount_Flat = 0;
            decimal Discount_Percentage = 0;

            DateTime Exp_Date_From = DateTime.MinValue;
            DateTime Exp_Date_To = DateTime.MinValue;



            string av_query = "UPDATE tbl_product_store_master SET";
            av_query = string.Format("{0} Is_In_Sale ={1}", av_query, Is_In_Sale);

            // A failed parse leaves the value at 0, so empty or non-numeric input such as "abc"
            // stores 0.
            decimal.TryParse(_objInput.Discount_Flat, out Discount_Flat);
            av_query = string.Format("{0} ,Discount_Flat ='{1}'", av_query, Discount_Flat);

            decimal.TryParse(_objInput.Discount_Percentage, out Discount_Percentage);
            av_query = string.Format("{0} ,Discount_Percentage ='{1}'", av_query, Discount_Percentage);

            // Valid dates are written as yyyy-MM-dd HH:mm:ss; an empty or unparseable string sets
            // the column to NULL.
            if (DateTime.TryParse(_objInput.Exp_Date_From, out Exp_Date_From))
            {
                string exp_date = Exp_Date_From.ToString("yyyy-MM-dd HH:mm:ss");
                av_query = av_query + " ,Exp_Date_From ='" + exp_date + "'";
            }
            else
                av_query = av_query + " ,Exp_Date_From =NULL";


            if (DateTime.TryParse(_objInput.Exp_Date_To, out Exp_Date_To))
            {
                string exp_date = Exp_Date_To.ToString("yyyy-MM-dd HH:mm:ss");
                av_query = av_query + " ,Exp_Date_To ='" + exp_date + "'";
            }
            else
                av_query = av_query + " ,Exp_Date_To =NULL";

            long productStoreId;
            // An ID that does not parse becomes 0, so the WHERE clause then targets
            // ProductStoreID=0.
            long.TryParse(Convert.ToString(_objInput.ProductStoreID), out productStoreId);
            av_query = av_query + " WHERE ProductStoreID=" + productStoreId;


            var result = helper.ExecuteNonQuery_IUD(av_query);
            // Only a helper result of 2 counts as failure; any other value, including 0, marks the
            // model Success.
            if (result == 2)
            {
                _objInput.Status = "Failed";
            }
            else
            {
                _objInput.Status = "Success";
            }

            return _objInput;
        }

    }
}
