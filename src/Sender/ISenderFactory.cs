/*
 * Picks an application sender suited to a given number of emails.
 */
namespace EvlaLio.Sender
{
    internal interface ISenderFactory
    {
        ApplicationSender GetSender(int emailCount);        
    }
}
