/*
 * Carries a paste request (the action, target container and reference element) as event data, and
 * ties a presenter to an options view. The presenter creates its own view, casts the base view
 * back to that type, and exposes the view's external build properties.
 */
using System;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;
using AntEater.Runtime.Services;

namespace AntEater.Runtime.UI
{
	internal class PasteBuildElementEventArgs : EventArgs
	{
		#region Fields (3)

		private PasteAction _action;
		private IContainerBuildElement _containerBuildElement;
		private IBuildElement _refrenceBuildElement;

		#endregion Fields 

		#region Constructors (1)

		/// <summary>
		/// Arguments are stored as given, without null checks, so each property may return null.
		/// </summary>
		public PasteBuildElementEventArgs(PasteAction action, IContainerBuildElement containerBuildElement, IBuildElement refrenceBuildElement)
		{
			_action = action;
			_containerBuildElement = containerBuildElement;
			_refrenceBuildElement = refrenceBuildElement;
		}

		#endregion Constructors 

		#region Properties (3)

		public PasteAction Action
		{
			get { return this._action; }
		}

		public IContainerBuildElement ContainerBuildElement
		{
			get { return this._containerBuildElement; }
		}

		public IBuildElement RefrenceBuildElement
		{
			get { return this._refrenceBuildElement; }
		}

		#endregion Properties 
	}

	public class OptionsPresenter : PresenterBase, IOptionsPresenter
	{
		public OptionsPresenter() : base(new OptionsView())
		{
		}

		public override void Initialize(PresenterContext context)
		{
			base.Initialize(context);
		}

		public new OptionsView View
		{
			// The constructor passes an OptionsView and the setter accepts only that type, so the
			// cast holds for views assigned through them.
			get { return (OptionsView)base.View; }
			protected set { base.View = value; }
		}

		public ExternalBuildPropertyCollection ExternalBuildProperties
		{
			// Read through View on each call, so this follows whatever view is current.
			get { return View.ExternalBuildProperties; }
		}
	}
}
