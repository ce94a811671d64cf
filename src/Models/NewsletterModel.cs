/*
 * Model for composing a newsletter with a required subject and HTML contents, plus lists of
 * customers, store owners and subscribers to pick recipients from.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;


namespace Allarel.Models
{
    public class NewsletterModel : ResponseConform
    {
        /// <summary>
        /// The lists start empty rather than null, so views and binders can enumerate them without
        /// null checks.
        /// </summary>
        public NewsletterModel()
        {
            Customers = new List<NewsletterCustomerModel>();
            Storeowners = new List<NewsletterStoreOwnerModel>();
            Subscribers = new List<NewsletterSubscriberModel>();
        }

        [Required]
        public string Subject { get; set; }
        /// <summary>
        /// AllowHtml lets MVC request validation accept markup in Contents; without it a post that
        /// contains HTML tags is rejected.
        /// </summary>
        [AllowHtmlAttribute]
        [Required]
        public string Contents { get; set; }

        public List<NewsletterCustomerModel> Customers { get; set; }
        public List<NewsletterStoreOwnerModel> Storeowners { get; set; }
        public List<NewsletterSubscriberModel> Subscribers { get; set; }
    }

    public class NewsletterSubscriberModel
    {
        public bool Selected { get; set; }
        public string Email { get; set; }
        public string SubcribedDate { get; set; }
    }
}
