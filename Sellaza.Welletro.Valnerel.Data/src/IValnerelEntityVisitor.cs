/*
 * Defines one visit method per Valnerel entity type for double dispatch. Each entity's Accept
 * casts the visitor to this interface and calls its own method, so adding an entity type means
 * adding a method here and in every implementation.
 */
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Common.Database.Common;
using Sellaza.Welletro.Common.Database.Entities;
using Sellaza.Welletro.Common.Database.Interfaces;
using Sellaza.Welletro.Valnerel.Data.Entities;
using System.Linq.Expressions;

namespace Sellaza.Welletro.Valnerel.Data
{
	public interface IValnerelEntityVisitor
	{
		void VisitAttachedFile(AttachedFile element);
		void VisitBatchLog(BatchLog element);
		void VisitBatchLogItem(BatchLogItem element);
		void VisitCommProcess(CommProcess element);
		void VisitContract(Contract element);
		void VisitFileReference(FileReference element);
		void VisitMetaData(MetaData element);
		void VisitMetaXchange(MetaXchange element);
		void VisitProxy(Proxy element);
		void VisitSecuredFile(SecuredFile element);
		void VisitSession(Session element);
	}
}
