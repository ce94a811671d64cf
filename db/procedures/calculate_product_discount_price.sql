DROP FUNCTION IF EXISTS calculate_product_discount_price;
DELIMITER $$
CREATE FUNCTION calculate_product_discount_price(_salePrice decimal(10,2), _isInSale int, _discountFlat decimal(10,2),
  _discountPercentage decimal(10,2), _expDateFrom datetime, _expDateTo datetime) RETURNS decimal(10,2)
NOT DETERMINISTIC NO SQL
BEGIN
  -- price of an item on sale now (flat discount, else percentage); NULL when it is not on sale
  IF IFNULL(_isInSale, 0) <> 1 OR (_expDateFrom IS NOT NULL AND _expDateFrom > NOW()) OR (_expDateTo IS NOT NULL AND _expDateTo < NOW()) THEN
    RETURN NULL;
  END IF;
  IF IFNULL(_discountFlat, 0) > 0 THEN
    RETURN GREATEST(_salePrice - _discountFlat, 0);
  END IF;
  IF IFNULL(_discountPercentage, 0) > 0 THEN
    RETURN ROUND(_salePrice * (100 - _discountPercentage) / 100, 2);
  END IF;
  RETURN NULL;
END $$
DELIMITER ;
