/*
 * Contract for sending an InquiryContent and for fetching an InquiryContent template for a given
 * context.
 */
using System.Threading.Tasks;

namespace Ralrarex.Backend.Contracts
{
    public interface IInquiryClient
    {
        Task<bool> SendInquiry(InquiryContent inquiryContent);
        Task<InquiryContent> GetInquiryTemplate(string context);
    }
}
