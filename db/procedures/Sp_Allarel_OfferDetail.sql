DROP PROCEDURE IF EXISTS Sp_Allarel_OfferDetail;
DELIMITER $$
CREATE PROCEDURE Sp_Allarel_OfferDetail(IN _action int, IN _StoreID varchar(20), IN _CategoryID varchar(20), IN _BrandID varchar(20),
  IN _Upc_Code varchar(100), IN _ProductID varchar(20), IN _ProductStoreID varchar(20))
BEGIN
  IF _action = 1 THEN
    -- put a store item on the offers page
    INSERT INTO allarel_app_offer_details (storeid, CategoryID, BrandID, upc_code, ProductID, ProductStoreID, Create_Date)
    SELECT _StoreID, _CategoryID, _BrandID, _Upc_Code, _ProductID, _ProductStoreID, NOW()
     WHERE NOT EXISTS (SELECT 1 FROM allarel_app_offer_details WHERE storeid = _StoreID AND upc_code = _Upc_Code);
  ELSEIF _action = 2 THEN
    -- take it off
    -- (one statement each: the callers read 2 affected rows as their error code)
    DELETE FROM allarel_app_offer_details WHERE storeid = _StoreID AND upc_code = _Upc_Code;
  ELSEIF _action IN (4, 5, 6) THEN
    -- 4/5: the store's items on the offers page, 6: its items not on it
    SELECT psm.ProductStoreID, cm.Category_Name, bm.BrandName, psm.ProductID, psm.CategoryID, psm.BrandID, psm.Upc_Code, pm.Product_Name,
           psm.SalePrice, psm.Size AS size, psm.RegularPrice, psm.Deposit_Amount, psm.Discount, pm.Description_Detail, pm.Description_Small,
           psm.Item_Qty, psm.PurQtyLimit, psm.Is_once_on_Address + 0 AS Is_once_on_Address, psm.is_once_inday + 0 AS is_once_inday,
           psm.Is_once_inlife + 0 AS Is_once_inlife, pm.ImagePath, psm.Is_Top_Pic + 0 AS Is_Top_Pic, (_action <> 6) + 0 AS Is_In_Offers,
           psm.Tax_Amount, psm.Status, psm.Is_VirtualItem + 0 AS Is_VirtualItem, psm.Is_In_Sale, psm.Discount_Flat, psm.Discount_Percentage,
           psm.Exp_Date_From, psm.Exp_Date_To, psm.Is_In_Feature + 0 AS Is_In_Feature
      FROM tbl_product_store_master psm JOIN tbl_product_master pm ON pm.ProductID = psm.ProductID
      LEFT JOIN tbl_category_master cm ON cm.CategoryID = psm.CategoryID LEFT JOIN tbl_brand_masterr bm ON bm.BrandID = psm.BrandID
     WHERE psm.StoreID = _StoreID AND psm.Status = 1
       AND (_Upc_Code IS NULL OR _Upc_Code = '' OR _Upc_Code = '0' OR psm.Upc_Code = _Upc_Code)
       AND (EXISTS (SELECT 1 FROM allarel_app_offer_details ao WHERE ao.storeid = psm.StoreID AND ao.upc_code = psm.Upc_Code)) = (_action <> 6)
     ORDER BY pm.Product_Name;
  END IF;
END $$
DELIMITER ;
