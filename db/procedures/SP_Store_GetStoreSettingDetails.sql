DROP PROCEDURE IF EXISTS SP_Store_GetStoreSettingDetails;
DELIMITER $$
CREATE PROCEDURE SP_Store_GetStoreSettingDetails(IN _storeID varchar(20), IN _action int)
BEGIN
  IF _action = 1 THEN
    -- the store's settings, its address, its delivery charge, its delivery method
    SELECT ss.StoreID, ss.StoreDetailsID, ss.delivery_charge_constant, ss.delivery_charge_percent, ss.delivery_miles_allowed, sm.Status,
           ss.ncust_discount_percent, ss.ncust_discount_constant, ss.ncust_min_order_amount, ss.cs_phone_number, ss.cs_email_address, ss.cs_contact_name,
           ss.Store_Order_Terms, ss.smtp_user_name, ss.smtp_password, ss.smtp_server_name, ss.smtp_server_port, ss.smtp_email_address,
           ss.delivey_allowed_time_from, ss.delivey_allowed_time_to, ss.UTC_From_Time, ss.UTC_To_TIme, ss.Is_Recipe_Allowed, ss.delivery_setup_minutes,
           ss.IsCodAllowed, ss.IsSelfpickupAllowed AS IsSelfPickupAllowed, ss.IsCoupenAllowed, ss.IsVertualshow, ss.PaymentGetwayKey, ss.purchase_limit,
           ss.single_item_quantity_limit, ss.total_item_quantity_limit, ss.Is_For_Next_Day, ss.PaymentGatewayPassword, ss.PaymentGatewayUsername,
           ss.MinutesForItemUpdate, ss.selfpicup_service_charge, ss.IsGiftCardAllowed, ss.TERMINAL_NBR, ss.DBA_NBR, ss.CUST_NBR, ss.MERCH_NBR,
           ss.MAC_ADDRESS, ss.Time_Zone, ss.PaymentGatewayType
      FROM tbl_store_setting_details ss JOIN tbl_storemaster sm ON sm.StoreID = ss.StoreID
     WHERE ss.StoreID = _storeID LIMIT 1;
    SELECT sm.Address1, sm.Address2, sm.City, st.Name, sm.StoreName, sm.POSID AS StoreNo, sm.ZipCode, sm.POSID, sm.Latitude, sm.Longititude
      FROM tbl_storemaster sm LEFT JOIN tbl_state_master st ON st.ID = sm.stateid
     WHERE sm.StoreID = _storeID;
    SELECT dc.ID, dc.StoreID, dc.Delivery_Dhrough_Type, dc.Store_FirstMilesCharge, dc.Store_AfterFirstCharge, 0 AS Store_FlateCharge, 0 AS Store_Percentage_Charge,
           dc.Store_ChargeType, dc.Delivery_Dhrough_Type_ID, dc.First_Miles_value
      FROM tbl_store_delivery_through_charge_details dc
     WHERE dc.StoreID = _storeID AND dc.IsActive = 1 ORDER BY dc.ID DESC LIMIT 1;
    SELECT dm.Delivery_Through_Type, dm.Delivery_Through_Type_ID FROM tbl_store_delivery_through_master dm WHERE dm.StoreID = _storeID LIMIT 1;
  ELSEIF _action = 2 THEN
    -- the store's coupons and offers running today
    SELECT COUNT(*) AS _cpnCount FROM tbl_coupon_master
     WHERE StoreID = _storeID AND Status = 1 AND CURDATE() BETWEEN IFNULL(Exp_Date_From, CURDATE()) AND DATE(IFNULL(Exp_Date_To, CURDATE()));
    SELECT COUNT(*) AS _cpnOffer FROM tbl_store_offer_details
     WHERE StoreID = _storeID AND Status = 1 AND CURDATE() BETWEEN DATE(IFNULL(Exp_Date_From, CURDATE())) AND DATE(IFNULL(Exp_Date_To, CURDATE()));
  END IF;
END $$
DELIMITER ;
