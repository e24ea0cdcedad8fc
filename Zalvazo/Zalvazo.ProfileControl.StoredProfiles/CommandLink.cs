/*
 * Declares an empty public class with a do-nothing parameterless constructor.
 */
namespace Zalvazo.ProfileControl.StoredProfiles
{
    public class CommandLink
    {
          public CommandLink()
          {
          }
    }
}
