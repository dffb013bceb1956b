/*
 * Keeps one process-wide runtime that is created lazily on the first read of Instance. The
 * constructor builds the solution, options, configuration and output buffer, then builds the
 * presenter and runtime-service providers from sections of that configuration, and finally sets a
 * flat professional look for Windows Forms toolbars. Presenters get a context wrapping the runtime
 * itself, while services see only the options and output. Each property returns a field assigned
 * once in the constructor.
 */
using AntEater.ComponentModel;
using AntEater.ComponentModel.Configuration;
using AntEater.Runtime.Services;
using AntEater.Runtime.UI;
using System.Windows.Forms;

namespace AntEater.Runtime
{
    /// <summary>
    /// Represents a runtime shared by a given instance of the AntEater system (the host). 
    /// </summary>
    /// <remarks>
    /// Typically a runtime will be initialized and reside within a host process. Debugging support may also be integrated using the runtime layer. 
    /// </remarks>
    public class AntEaterRuntime : IAntEaterRuntime
    {
        /// <summary>
        /// Assigned only by the Instance getter; stays null until the first read.
        /// </summary>
        private static AntEaterRuntime _instance;
        private Solution _solution;
        private Options _options;
        private AntEaterConfiguration _configuration;
        private Output _output;
        private RuntimeServiceProvider _runtimeServices;
        private PresenterProvider _presenters;

        #region Constructor
        private AntEaterRuntime()
        {
            _solution = new Solution();
            _options = new Options();
            _configuration = new AntEaterConfiguration();
            _output = new Output();

            //setup providers
            _presenters = new PresenterProvider(new PresenterContext(this), Configuration.AntEater.Presenters);
            // Services are handed only the options and output objects, not the whole runtime.
            _runtimeServices = new RuntimeServiceProvider(new RuntimeServiceContext(_options, _output), Configuration.AntEater.RuntimeServices);
            // ToolStripManager settings are static, so they apply to every tool strip in the
            // process that uses the manager's renderer. RoundedEdges set to false gives square
            // corners.
            ToolStripProfessionalRenderer renderer = new ToolStripProfessionalRenderer();
            renderer.RoundedEdges = false;
            ToolStripManager.RenderMode = ToolStripManagerRenderMode.Professional;
            ToolStripManager.VisualStylesEnabled = true;
            ToolStripManager.Renderer = renderer;
        }
        #endregion

        /// <summary>
        /// Gets a singleton instance of the runtime. 
        /// </summary>
        /// <remarks>
        /// This holds the current runtime state, and should outlive any instance of the host. 
        /// </remarks>
        public static AntEaterRuntime Instance
        {
            get
            {
                // The first read builds the runtime, and every later read returns that same
                // object.
                if (_instance == null)
                {
                    _instance = new AntEaterRuntime();
                }
                return _instance;
            }
        }

        #region Public Properties
        /// <summary>
        /// Gets the runtime solution context. 
        /// </summary>
        public Solution Solution
        {
            get { return _solution; }
        }

        /// <summary>
        /// Gets the current configuration options. 
        /// </summary>
        public Options Options
        {
            get { return _options; }
        }

        /// <summary>
        /// Gets the overall system configuration
        /// </summary>
        public AntEaterConfiguration Configuration
        {
            get { return _configuration; }
        }

        /// <summary>
        /// Gets the output buffer.
        /// </summary>
        public Output Output
        {
            get { return _output; }
        }

        /// <summary>
        /// Gets the runtime services provider. 
        /// </summary>
        /// <remarks>
        /// Once initialized, the runtime services are created for use by the entire runtime. Services are used to provide supplemental functionality to components running within the runtime. 
        /// </remarks>
        public RuntimeServiceProvider RuntimeServices
        {
            get { return _runtimeServices; }
        }

        /// <summary>
        /// Gets the resource presenters.
        /// </summary>
        public PresenterProvider Presenters
        {
            get { return _presenters; }
        }
        #endregion
    }
}
