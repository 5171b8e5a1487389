/*
 * Runs the scene at a fixed frame length for each of three rates, then checks the first GUI
 * label's frame-rate text and its red and green colour.
 */
using UnityEngine;
using Xunit;

public class ShowFpsTests
{
    [Theory]
    [InlineData(60, "60.00 FPS", 0f, 1f)]
    [InlineData(20, "20.00 FPS", 1f, 0.92f)]
    [InlineData(5, "5.00 FPS", 1f, 0f)]
    public void ReadoutAveragesTheFrameRateInItsColour(int rate, string text, float red, float green)
    {
        Scene.Start("{}");
        Engine.FrameLength = 1f / rate;
        try
        {
            Engine.Run(1.2f);
            Assert.Equal(text, GUI.labels[0].text);
            Assert.Equal((red, green), (GUI.labels[0].color.r, GUI.labels[0].color.g));
        }
        finally
        {
            // Runs even when an assertion fails, because every test shares the static frame length
            // and runs one at a time.
            Engine.FrameLength = 1f / 60;
        }
    }
}
