/*
 * Project entity that carries only its Guid identifier.
 */
using System;
using AI.Enterprise.Contracts.Entities;

namespace AI.Enterprise.Security.Entities
{
    public class Project : Entity
    {
        public Guid Id { get; set; }
    }
}
