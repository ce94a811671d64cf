DROP PROCEDURE IF EXISTS SP_Store_Coupon_Details;
DELIMITER $$
CREATE PROCEDURE SP_Store_Coupon_Details(IN storeID varchar(50))
BEGIN
  -- the store's coupons, newest first
  SELECT cm.StoreID, cm.CouponID, cm.Exp_Date_From, cm.Exp_Date_To, cm.Coupon_Title, cm.Coupon_No, cm.Discount_Flat,
         cm.Discount_Percent, cm.Min_Order_Amount, cm.Use_Multiple, cm.Status
    FROM tbl_coupon_master cm
   WHERE cm.StoreID = CAST(IFNULL(NULLIF(storeID, ''), '0') AS UNSIGNED)
   ORDER BY cm.CouponID DESC;
END $$
DELIMITER ;
