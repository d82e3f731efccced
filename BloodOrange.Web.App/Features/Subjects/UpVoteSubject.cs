/*
 * Raises a subject's points by one, finding the subject in SubjectsState by the string form of its
 * identifier.
 */
using BlazorState;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace BloodOrange.Web.App.Features.Subjects
{
  public record UpVoteSubjectAction(Subject.Identifier Id) : IAction
  {

  }

  public class UpVoteSubjectHandler : ActionHandler<UpVoteSubjectAction>
  {
    public UpVoteSubjectHandler(IStore store) : base(store)
    {
    }

    SubjectsState state => Store.GetState<SubjectsState>();

    public override Task<Unit> Handle(UpVoteSubjectAction action, CancellationToken cancellationToken)
    {
      // Throws KeyNotFoundException if no subject has this id, for example after a
      // RemoveSubjectAction.
      state.Subjects[action.Id.ToString()].Points++;
      return Unit.Task;
    }
  }
}
