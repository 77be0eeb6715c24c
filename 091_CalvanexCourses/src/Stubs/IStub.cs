/*
 * Turns a facade into a unique member, which must be a class.
 */
namespace Calvanex.Courses.Stubs {
	public interface IStub<TFacade, TMember>
		where TMember : class, IUnique {
		TMember ToMember(TFacade facade);
	}
}
