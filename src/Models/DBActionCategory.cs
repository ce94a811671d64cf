namespace Allarel.Models
{
    public class DBActionCategory
    {
        // The slider rows are kept by SliderDetails; this is the name the slider actions call it by.
        public void AdminSliderData(SliderImage _objInput, string catid)
        {
            new SliderDetails().AdminSliderData(_objInput, catid);
        }
    }
}
