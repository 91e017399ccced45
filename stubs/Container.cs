// Stand-in for the Zenject dependency-injection library: a small container written from the game's
// calls. It builds bound types, injects [Inject] fields (private ones and those of base classes) and
// then calls [PostInject] methods; the scene's composition root installs and injects the scene.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
	/// <summary>
	/// Only fields take [Inject] in this stub; Zenject also injects properties and constructor
	/// parameters.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class InjectAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class PostInjectAttribute : Attribute
	{
	}

	public class InjectContext
	{
	}

	public interface IInstaller
	{
		void InstallBindings();
	}

	public class StandardUnityInstaller : IInstaller
	{
		/// <summary>
		/// Empty in this stub, whereas Zenject's standard installer adds bindings of its own.
		/// </summary>
		public void InstallBindings()
		{
		}
	}

	public abstract class MonoInstaller : MonoBehaviour, IInstaller
	{
		public DiContainer Container { get; set; }

		public abstract void InstallBindings();
	}

	/// <summary>
	/// Held by a scene with its installers: after the scene's Awake and OnEnable, it creates the
	/// container, runs each installer, then injects every MonoBehaviour in hierarchy order.
	/// </summary>
	public class CompositionRoot : MonoBehaviour
	{
		public MonoInstaller[] Installers;

		internal void Compose()
		{
			var container = new DiContainer();
			foreach (var installer in Installers)
			{
				installer.Container = container;
				installer.InstallBindings();
			}
			foreach (var component in Engine.Components())
			{
				if (component is MonoBehaviour)
					container.Inject(component);
			}
		}
	}

	public class DiContainer
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private readonly Dictionary<Type, Func<InjectContext, object>> _providers = new Dictionary<Type, Func<InjectContext, object>>();
		private readonly Dictionary<Type, object> _singles = new Dictionary<Type, object>();

		public DiContainer()
		{
			_providers[typeof (DiContainer)] = context => this;
		}

		public Binder Bind<TContract>()
		{
			return Bind(typeof (TContract));
		}

		public Binder Bind(Type contract)
		{
			return new Binder(this, contract);
		}

		internal void Provide(Type contract, Func<InjectContext, object> provider)
		{
			// A second binding for the same contract replaces the first here; Zenject keeps every
			// binding, which is how it fills lists of a contract.
			_providers[contract] = provider;
		}

		public T Resolve<T>()
		{
			return (T) Resolve(typeof (T));
		}

		public object Resolve(Type contract)
		{
			Func<InjectContext, object> provider;
			if (!_providers.TryGetValue(contract, out provider))
				throw new InvalidOperationException("Nothing is bound to " + contract);
			return provider(new InjectContext());
		}

		internal object Single(Type concrete)
		{
			object instance;
			if (!_singles.TryGetValue(concrete, out instance))
			{
				instance = Activator.CreateInstance(concrete, true);
				_singles[concrete] = instance;
				Inject(instance);
			}
			return instance;
		}

		internal object Instantiate(Type concrete, params object[] arguments)
		{
			var instance = arguments.Length == 0 ? Activator.CreateInstance(concrete, true) : Activator.CreateInstance(concrete, arguments);
			Inject(instance);
			return instance;
		}

		public void Inject(object instance)
		{
			var types = new List<Type>();
			for (var type = instance.GetType(); type != null; type = type.BaseType)
				types.Insert(0, type);
			foreach (var type in types)
			{
				foreach (var field in type.GetFields(Members))
				{
					if (field.IsDefined(typeof (InjectAttribute), false))
						field.SetValue(instance, Resolve(field.FieldType));
				}
			}
			foreach (var type in types)
			{
				foreach (var method in type.GetMethods(Members))
				{
					if (method.IsDefined(typeof (PostInjectAttribute), false))
						method.Invoke(instance, null);
				}
			}
		}
	}

	public class Binder
	{
		private readonly DiContainer _container;
		private readonly Type _contract;

		internal Binder(DiContainer container, Type contract)
		{
			_container = container;
			_contract = contract;
		}

		public void ToSingle()
		{
			ToSingle(_contract);
		}

		public void ToSingle<TConcrete>()
		{
			ToSingle(typeof (TConcrete));
		}

		private void ToSingle(Type concrete)
		{
			_container.Provide(_contract, context => _container.Single(concrete));
		}

		public void ToTransient<TConcrete>()
		{
			ToTransient(typeof (TConcrete));
		}

		public void ToTransient(Type concrete)
		{
			_container.Provide(_contract, context => _container.Instantiate(concrete));
		}

		public void To<T>(T instance)
		{
			_container.Provide(_contract, context => instance);
		}

		public void ToMethod<T>(Func<DiContainer, InjectContext, T> method)
		{
			_container.Provide(_contract, context => method(_container, context));
		}
	}

	/// <summary>
	/// Builds TValue with the given constructor arguments, then injects it.
	/// </summary>
	public class Factory<TParam1, TParam2, TValue>
	{
		[Inject]
		private DiContainer _container;

		public TValue Create(TParam1 param1, TParam2 param2)
		{
			return (TValue) _container.Instantiate(typeof (TValue), param1, param2);
		}
	}
}
