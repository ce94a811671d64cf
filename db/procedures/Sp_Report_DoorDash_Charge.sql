DROP PROCEDURE IF EXISTS Sp_Report_DoorDash_Charge;
DELIMITER $$
CREATE PROCEDURE Sp_Report_DoorDash_Charge(
  IN _action int,
  IN _startdate varchar(20),
  IN _enddate varchar(20),
  IN _storeid bigint
)
BEGIN
  -- DoorDash delivery charges between two dates: 1 per store, 2 per order of one store
  IF _action = 1 THEN
    SELECT c.StoreID AS storeid, s.StoreName AS storename, COUNT(*) AS Transactions, IFNULL(SUM(c.totalmiles), 0) AS TotalMiles,
           IFNULL(SUM(c.Third_party_fee_doller_value), 0) AS TotalDoorDashCharge, IFNULL(SUM(c.Admin_Total_Charge), 0) AS TotalAdminCharge,
           IFNULL(SUM(c.Store_total_charge), 0) AS TotalStoreCharge, IFNULL(SUM(c.TipsAmount), 0) AS TotalTips
      FROM door_dash_admin_store_del_charge_details c
      LEFT JOIN tbl_storemaster s ON s.StoreID = c.StoreID
     WHERE DATE(c.Entry_Date) BETWEEN DATE(_startdate) AND DATE(_enddate)
     GROUP BY c.StoreID, s.StoreName
     ORDER BY s.StoreName;
  ELSEIF _action = 2 THEN
    SELECT c.StoreID AS storeid, s.StoreName AS storename, c.orderno AS OrderNO, c.totalmiles,
           c.ThirdParty_First_Mile_charge, c.ThirdParty_After_First_Miles_Charge, c.ThirdParty_First_Miles_Value, c.Third_party_fee_doller_value,
           c.Admin_First_Mile_charge, c.Admin_After_First_Miles_Charge, c.Admin_Miles_Value, c.Admin_Total_Charge,
           c.Store_First_Mile_charge, c.Store_After_First_Miles_Charge, c.Store_First_Miles_Value, c.Store_total_charge,
           IFNULL(c.TipsAmount, 0) AS TipsAmount, c.Entry_Date
      FROM door_dash_admin_store_del_charge_details c
      LEFT JOIN tbl_storemaster s ON s.StoreID = c.StoreID
     WHERE DATE(c.Entry_Date) BETWEEN DATE(_startdate) AND DATE(_enddate) AND c.StoreID = _storeid
     ORDER BY c.Entry_Date;
  END IF;
END $$
DELIMITER ;
