DROP PROCEDURE IF EXISTS SP_StorePanel_Coupon_Details;
DELIMITER $$
CREATE PROCEDURE SP_StorePanel_Coupon_Details(IN storeID bigint)
BEGIN
  SELECT c.StoreID, CouponID, Exp_Date_From, Exp_Date_To, Coupon_Title, Coupon_No, Discount_Flat, Discount_Percent,
         Min_Order_Amount, Use_Multiple, Status
    FROM tbl_coupon_master c WHERE c.StoreID = storeID ORDER BY CouponID DESC;
END $$
DELIMITER ;
