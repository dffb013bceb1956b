using AntEater.ComponentModel;
using AntEater.ComponentModel.Configuration;
using AntEater.Runtime.Services;
using AntEater.Runtime.UI;

namespace AntEater.Runtime
{
    /// <summary>
    /// The runtime that a host and the presenters share.
    /// </summary>
    public interface IAntEaterRuntime
    {
        /// <summary>
        /// Gets the runtime solution context.
        /// </summary>
        Solution Solution { get; }

        /// <summary>
        /// Gets the current configuration options.
        /// </summary>
        Options Options { get; }

        /// <summary>
        /// Gets the overall system configuration.
        /// </summary>
        AntEaterConfiguration Configuration { get; }

        /// <summary>
        /// Gets the output buffer.
        /// </summary>
        Output Output { get; }

        /// <summary>
        /// Gets the runtime services provider.
        /// </summary>
        RuntimeServiceProvider RuntimeServices { get; }

        /// <summary>
        /// Gets the presenters provider.
        /// </summary>
        PresenterProvider Presenters { get; }
    }
}
