namespace Allarel.Models
{
    public class responseMoveProduct
    {
        public string errorMessage { get; set; }
        public string status { get; set; }
    }
}
