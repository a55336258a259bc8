
namespace SolsaVio
{
    /// <summary>
    /// Progress contract for one download, modelled on ProgressBar.
    /// </summary>
    public interface IDownloadState
    {
        /// <summary>
        /// Gets or sets the amount by which a call to the System.Windows.Forms.ProgressBar.Increment
        /// method increases the current position.
        /// </summary>
        int Step { get; set; }

        /// <summary>
        /// Gets or sets the current position of the progress bar.
        /// </summary>
        int Value { get; set; }

        /// <summary>
        /// Gets or sets the minimum value of the range of the control.
        /// </summary>
        int Minimum { get; set; }

        /// <summary>
        /// Gets or sets the maximum value of the range of the control.
        /// </summary>
        int Maximum { get; set; }

        /// <summary>
        /// Advances the current position of the progress bar by a specified value.
        /// </summary>
        /// <param name="v">
        /// The amount by which to increment the progress bar's current position.
        /// </param>
        void Increment(int v);

        /// <summary>
        /// Advances the current position of the progress bar by the amount of the System.Windows.Forms.ProgressBar.Step
        /// property.
        /// </summary>
        void PerformStep();

        /// <summary>
        /// Redraws the state from the current values.
        /// </summary>
        void UpdateState();
    }
}
