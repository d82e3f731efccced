// Stand-in for the BlazorState package, which no registry here serves: only the members that the
// app calls, on MediatR. States live in the store, one per type; after each action is handled,
// every component that has read a state renders again.
using MediatR;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace BlazorState
{
  public interface IAction : IRequest<Unit>
  {
  }

  public abstract class State<TState>
  {
    public abstract void Initialize();
  }

  public interface IStore
  {
    TState GetState<TState>() where TState : State<TState>, new();
    void Subscribe(BlazorStateComponent component);
    void Render();
  }

  public class Store : IStore
  {
    readonly ConcurrentDictionary<Type, object> states = new();
    readonly ConcurrentDictionary<BlazorStateComponent, bool> components = new();

    /// <summary>
    /// The first call for a type creates and initializes its one instance.
    /// </summary>
    public TState GetState<TState>() where TState : State<TState>, new() =>
      (TState)states.GetOrAdd(typeof(TState), _ =>
      {
        var state = new TState();
        state.Initialize();
        return state;
      });

    public void Subscribe(BlazorStateComponent component) => components[component] = true;

    public void Render()
    {
      foreach (var component in components.Keys)
        component.Render();
    }
  }

  public abstract class ActionHandler<TAction> : IRequestHandler<TAction, Unit> where TAction : IAction
  {
    protected ActionHandler(IStore store) => Store = store;

    protected IStore Store { get; }

    public abstract Task<Unit> Handle(TAction action, CancellationToken cancellationToken);

    async Task<Unit> IRequestHandler<TAction, Unit>.Handle(TAction action, CancellationToken cancellationToken)
    {
      var result = await Handle(action, cancellationToken);
      Store.Render();
      return result;
    }
  }

  public class BlazorStateComponent : ComponentBase
  {
    [Inject] public IMediator Mediator { get; set; }
    [Inject] public IStore Store { get; set; }

    public TState GetState<TState>() where TState : State<TState>, new()
    {
      Store.Subscribe(this);
      return Store.GetState<TState>();
    }

    /// <summary>
    /// Actions may be handled off the renderer's context, so this goes through InvokeAsync.
    /// </summary>
    public void Render() => InvokeAsync(StateHasChanged);
  }
}
