/*
 * Lowers a subject's points by one, finding the subject in SubjectsState by the string form of its
 * identifier.
 */
using BlazorState;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace BloodOrange.Web.App.Features.Subjects
{
  public record DownVoteSubjectAction(Subject.Identifier Id) : IAction
  {
  }

  public class DownVoteSubjectHandler : ActionHandler<DownVoteSubjectAction>
  {
    public DownVoteSubjectHandler(IStore store) : base(store)
    {
    }

    SubjectsState state => Store.GetState<SubjectsState>();

    public override Task<Unit> Handle(DownVoteSubjectAction action, CancellationToken cancellationToken)
    {
      // The indexer throws KeyNotFoundException if the subject is gone. Points gets no lower
      // bound.
      state.Subjects[action.Id.ToString()].Points--;
      return Unit.Task;
    }
  }
}
