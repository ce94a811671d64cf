using System;
using System.Collections.Generic;
using System.Transactions;

namespace Allarel.Models
{
    public class MrchCategorySaleTIme
    {
        private MySqlHelper objDAL = new MySqlHelper();

        public InputSaleTimeSetting GetCategorySaleTIme(InputSaleTimeSetting _objInput)
        {
            InputSaleTimeSetting _objReturn = new InputSaleTimeSetting();
            DbSaleTime objDbSaleTime = new DbSaleTime();
            _objReturn.StoreID = _objInput.StoreID;
            _objReturn.catid = _objInput.catid;
            _objReturn._objSaleTimeList = new List<MrchSaleTimeSetting>();
            foreach (SaleTimeSetting item in objDbSaleTime.GetSaleTime(Convert.ToInt32(_objInput.catid), Convert.ToInt32(_objInput.StoreID)))
            {
                MrchSaleTimeSetting _objSaleTime = new MrchSaleTimeSetting();
                _objSaleTime.id = item.id;
                _objSaleTime.weekday = item.weekday;
                _objSaleTime.starttime = item.starttime;
                _objSaleTime.endtime = item.endtime;
                _objReturn._objSaleTimeList.Add(_objSaleTime);
            }
            _objReturn.Status = "Success";
            _objReturn.ErrorMessage = _objReturn._objSaleTimeList.Count > 0 ? "OK" : "No Record Found.";
            return _objReturn;
        }

        public InputSaleTimeSetting SaveSaleTime(InputSaleTimeSetting _objInput)
        {
            DbSaleTime objDbSaleTime = new DbSaleTime();
            int _catID = Convert.ToInt32(_objInput.catid);
            int _storeID = Convert.ToInt32(_objInput.StoreID);
            int flag = 0;
            int count = 0;
            using (TransactionScope _scope = new TransactionScope())
            {
                objDAL.ExecuteNonQuery_IUD("delete from tbl_item_sale_setting_details where cat_id=" + _catID.ToString() + " and StoreID=" + _storeID.ToString());
                foreach (MrchSaleTimeSetting item in _objInput._objSaleTimeList)
                {
                    SaleTimeSetting objSaleTime = new SaleTimeSetting();
                    objSaleTime.catid = _catID.ToString();
                    objSaleTime.weekday = item.weekday;
                    objSaleTime.starttime = item.starttime;
                    objSaleTime.endtime = item.endtime;
                    objSaleTime.storeid = _storeID.ToString();
                    if (objSaleTime.starttime != null && objSaleTime.endtime != null && !objSaleTime.starttime.Equals("00:00") && !objSaleTime.endtime.Equals("00:00"))
                    {
                        count++;
                        if (objDbSaleTime.SaveSaleTime(objSaleTime) == 1)
                        {
                            flag++;
                        }
                    }
                }
                if (count == flag)
                    _scope.Complete();
            }
            InputSaleTimeSetting _objReturn = GetCategorySaleTIme(_objInput);
            if (count == flag)
            {
                _objReturn.Status = "Success";
                _objReturn.ErrorMessage = "Sale Time Updated Successfully";
            }
            else
            {
                _objReturn.Status = "Failed";
                _objReturn.ErrorMessage = "Something Went Wrong";
            }
            return _objReturn;
        }
    }
}
