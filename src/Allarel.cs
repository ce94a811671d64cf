using System.Collections.Generic;

public class sessionClass
{
	public bool sessionValue { get; set; }
}
public class statusclass
{
	public string _status { get; set; }
	public string errormsg { get; set; }
	
}
/// <summary>
/// _objList is a public field while status and errorMessage are properties, so code that reflects
/// over properties alone will not see the list.
/// </summary>
public class ResponsestoreDshbordDetail<T>
{
	public List<T> _objList;
    public string status { get; set; }
	public string errorMessage { get; set; }
}
/// <summary>
/// Every count is carried as a string, so callers must parse it before doing arithmetic.
/// </summary>
public class StoretotalCount
{
	public string CountCustomer { get; set; }
	public string CountCategory { get; set; }
	public string CountBrand { get; set; }
	public string CountItems { get; set; }
	public string status { get; set; }
	public string errormsg { get; set; }
}
public class DasherDetail
{
	public string dahserID { get; set; } 
	public string OrderNo { get; set; }
	public string first_name { get; set; }
	public string dasher_phone_number_for_customer { get; set; }
	public string profile_image_url { get; set; }
	public string last_name { get; set; }
	public string lat { get; set; }
	public string lng { get; set; }
	public string vehicle_color { get; set; }
	public string vehicle_license_plate_number { get; set; }
	public string vehicle_model { get; set; }
	public string id { get; set; }
}
