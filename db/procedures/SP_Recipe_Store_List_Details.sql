DROP PROCEDURE IF EXISTS SP_Recipe_Store_List_Details;
DELIMITER $$
CREATE PROCEDURE SP_Recipe_Store_List_Details(IN _action int, IN _RecipeID varchar(20), IN _StoreID varchar(20))
BEGIN
  -- 1 add a recipe to the store's list, 2 the active recipes with IsRemove = 1 where the store lists them, 3 take a recipe off the store's list
  IF _action = 1 THEN
    INSERT INTO recipe_store_list_details (RecipeID, storeid)
      SELECT _RecipeID, _StoreID FROM DUAL
       WHERE NOT EXISTS (SELECT 1 FROM recipe_store_list_details d WHERE d.RecipeID = _RecipeID AND d.storeid = _StoreID);
  ELSEIF _action = 2 THEN
    SELECT r.RecipesID, r.RecipesTitle, r.Ingredients, r.Instrucation, r.Image_Name, r.Create_Date, r.IsActive, c.Category_Name, r.CategoyID,
           IF(EXISTS (SELECT 1 FROM recipe_store_list_details d WHERE d.RecipeID = r.RecipesID AND d.storeid = _StoreID), 1, 0) AS IsRemove
      FROM recipe_master r LEFT JOIN tbl_category_master c ON c.CategoryID = r.CategoyID
     WHERE r.IsActive = 1 ORDER BY r.RecipesTitle;
  ELSEIF _action = 3 THEN
    DELETE FROM recipe_store_list_details WHERE RecipeID = _RecipeID AND storeid = _StoreID;
  END IF;
END $$
DELIMITER ;
