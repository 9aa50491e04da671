/*
 * Holds an Id, an OldId and a Name; NovaUserDialogDto.IsValid compares its Id with PayMakerUserId.
 */
#region Usings

using System;

#endregion

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class PayMakerUserAsNovaUserDto
    {
        public Guid Id { get; set; }
        public int OldId { get; set; }
        public string Name { get; set; }
    }
}
