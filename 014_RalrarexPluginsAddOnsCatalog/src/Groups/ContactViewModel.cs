/*
 * Offers a contact-sales group for overview, category and device documents and opens a prefilled
 * mail in the user's default mail program. UpdateCurrentItem records a context name from the
 * selected item. SendMail uses that name as the subject suffix of the built-in defaults and as the
 * key for a remote inquiry template, which replaces address, subject and body when it is
 * available. Failures in either step are reported but do not stop the flow.
 */
using System;
using Ralrarex.Backend.Contracts;
using Ralrarex.Backend.Client;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Catalog.ItemSelector;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Catalog.Groups
{
    public class ContactViewModel : GroupContentViewModelBase
    {
        private static readonly ILogger Logger = Logger<ContactViewModel>.Create();
        private readonly IInquiryClient _inquiryClient;
        private readonly IMailToHelper _mailToHelper;
        private readonly IWindowManager _windowManager;
        public const string ContactSalesTitle = "Contact Sales";
        private string _context;

        public ContactViewModel(IInquiryClient inquiryClient, IMailToHelper mailToHelper, IWindowManager windowManager)
        {
            _inquiryClient = inquiryClient;
            _mailToHelper = mailToHelper;
            _windowManager = windowManager;
        }

        public override string DisplayName => ContactSalesTitle;
        /// <summary>
        /// Higher than the indices 0 and 1 used by the other groups shown here.
        /// </summary>
        public override int SortingIndex => 99;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Docs.CatalogOverviewDocViewModel || doc is Docs.CategoryOverviewDocViewModel
                || doc is Docs.ICatalogDeviceDocViewModel;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            // The context is the device name for an entry, the product group name for a category
            // whose model is a tree node, or the root's text; any other item leaves the previous
            // context in place.
            if (item is SelectorEntryViewModel entry)
            {
                _context = entry.Item.Name;
            }
            else if (item is SelectorCategoryViewModel category && category.ItemModel is TreeNode cat)
            {
                _context = cat.ProductGroup.Name;
            }
            else if (item is SelectorRootViewModel root)
            {
                _context = root.Text;
            }
        }

        public async void SendMail()
        {
            string salesAddress = "sales.int@company.example";
            string subject = $"Request for {_context}";
            string body =
@"Dear Sir or Madam,

I am interested in the above device and would be pleased to hear from you
regarding additional information and a consultation appointment.

With kind regards";

            try
            {
                // The defaults above are overwritten only when this call succeeds and returns a
                // template; a null result keeps them.
                InquiryContent inquiry = await _inquiryClient.GetInquiryTemplate(_context);
                if (inquiry != null)
                {
                    salesAddress = inquiry.SalesEMail;
                    subject = inquiry.Subject;
                    body = inquiry.Description;
                }
            }
            catch (InvalidAccessTokenException)
            {
                // An invalid access token is treated as being offline: the user is told, and the
                // mail still opens with the defaults.
                await _windowManager.ShowDialogAsync(new DialogViewModel("Error retrieving inquiry template", "Could not connect to remote server. You seem to be offline."));
            }
            catch (Exception ex)
            {
                // Any other failure is only logged, so the user sees no dialog here.
                Logger.Warning(ex, "Error retrieving inquiry template, using defaults.");
            }

            try
            {
                _mailToHelper.SendWithDefaultMailProgram(salesAddress, subject, body);
            }
            catch (Exception ex)
            {
                string msg = $"Error opening default mail program: {ex.Message}";
                Logger.Error(ex, msg);
                await _windowManager.ShowDialogAsync(new DialogViewModel("Error", msg));
            }
        }
    }
}
