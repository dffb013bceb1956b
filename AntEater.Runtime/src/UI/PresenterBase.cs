namespace AntEater.Runtime.UI
{
	/// <summary>
	/// Base for presenters: holds the view and the context.
	/// </summary>
	public abstract class PresenterBase : IPresenter
	{
		private ViewBase _view;
		private PresenterContext _context;

		/// <summary>
		/// Initializes a new instance of the <see cref="PresenterBase"/> class.
		/// </summary>
		/// <param name="view">The view.</param>
		protected PresenterBase(ViewBase view)
		{
			_view = view;
		}

		/// <summary>
		/// Gets the view.
		/// </summary>
		public ViewBase View
		{
			get { return _view; }
			protected set { _view = value; }
		}

		/// <summary>
		/// Gets the context, once initialized.
		/// </summary>
		protected PresenterContext Context
		{
			get { return _context; }
		}

		/// <summary>
		/// Stores the context and initializes the view with it.
		/// </summary>
		/// <param name="context">The context.</param>
		public virtual void Initialize(PresenterContext context)
		{
			_context = context;
			_view.Initialize(context);
		}
	}
}
