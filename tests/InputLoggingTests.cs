/*
 * Checks how the input logger container merges axis values written by several senders, keeping one
 * logger per sender and reading zero for an axis nobody has set.
 */
using RENRELOR;
using Xunit;

public class InputLoggingTests
{
    [Fact]
    public void LargestMagnitudeAcrossLiveSendersWins()
    {
        InputLoggersContainer container = new InputLoggersContainer();
        Assert.Equal(0, container.GetAxis(Axis.Horizontal));

        container.SetAxis(InputSender.Device, Axis.Horizontal, 0.3f);
        container.SetAxis(InputSender.Touch, Axis.Horizontal, -0.8f);
        container.SetAxis(InputSender.Archive, Axis.Horizontal, 1);
        container.SetAxis(InputSender.Device, Axis.Vertical, 0.5f);
        container.SetAxis(InputSender.Device, Axis.Vertical, 0.2f);

        // The Archive sender's 1 is left out of the merged read, so -0.8 wins over 0.3 by
        // magnitude; Vertical reads 0.2 because the second write replaced 0.5.
        Assert.Equal(-0.8f, container.GetAxis(Axis.Horizontal));
        Assert.Equal(0.2f, container.GetAxis(Axis.Vertical));
        Assert.Equal(0, container.GetAxis(Axis.Mouse_X));
        Assert.Equal(1, container.GetAxis(InputSender.Archive, Axis.Horizontal));
        Assert.Same(container.GetLogger(InputSender.Touch), container.GetLogger(InputSender.Touch));
        Assert.Equal(3, container.Loggers.Count);
    }
}
