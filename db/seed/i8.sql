-- Offer templates (store offers S19 / merchant app M7); no job creates them. The birthday offer is
-- template 4: the app's once-a-day check reads its orders' offers by that number.
INSERT INTO tbl_offer_template_master (TemplteID, Template_Name)
SELECT t.id, t.name FROM (SELECT 1 AS id, 'Flat discount on the order' AS name UNION ALL SELECT 2, 'Percentage discount on the order'
  UNION ALL SELECT 4, 'Birthday offer') t
WHERE NOT EXISTS (SELECT 1 FROM tbl_offer_template_master m WHERE m.TemplteID = t.id);
-- Recipes a store can put on its list (S20, M7); the platform's recipe book, no job creates them.
-- The customer app lists recipes by their catalogue category: they are filed under Cocktails.
INSERT INTO tbl_category_master (Category_Name, Title, Status)
SELECT 'Cocktails', 'Cocktails', 1 WHERE NOT EXISTS (SELECT 1 FROM tbl_category_master WHERE Category_Name = 'Cocktails');
INSERT INTO recipe_master (RecipesID, RecipesTitle, Ingredients, Instrucation, Image_Name, CategoyID, Create_Date, IsActive)
SELECT t.id, t.title, t.ingr, t.instr, '', (SELECT CategoryID FROM tbl_category_master WHERE Category_Name = 'Cocktails' LIMIT 1), NOW(), 1 FROM (
  SELECT 1 AS id, 'Classic Margarita' AS title, '2 oz tequila, 1 oz lime juice, 1 oz orange liqueur, salt' AS ingr, 'Shake with ice, strain into a salt-rimmed glass.' AS instr
  UNION ALL SELECT 2, 'Red Sangria', '1 bottle red wine, 1/4 cup brandy, 1 orange, 1 apple, 2 tbsp sugar', 'Mix, chill for 4 hours, serve over ice.'
  UNION ALL SELECT 3, 'Beer Shandy', '1 bottle lager, 1 cup lemonade', 'Pour the lager, top with lemonade.') t
WHERE NOT EXISTS (SELECT 1 FROM recipe_master m WHERE m.RecipesID = t.id);
