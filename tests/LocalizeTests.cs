/*
 * Checks that Localize returns the English text for a key, and that LiftOffHeightDescription fills
 * three format placeholders.
 */
using Pr0fileEditorForms;
using Xunit;

namespace Tests
{
    public class LocalizeTests
    {
        [Fact]
        public void LocalizeReturnsTheTextOfAKey()
        {
            Assert.Equal("Strafe axis", Localize.StrafeAxis);
        }

        [Fact]
        public void LiftOffHeightDescriptionFillsItsThreeValues()
        {
            Assert.Equal("Lift off height from 0.3 to 0.6, default 0.6",
                string.Format(Localize.LiftOffHeightDescription, "0.3", "0.6", "0.6"));
        }
    }
}
