using App.Persistence;
using System;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_8200_To_8340 : SqlUpgradeStep
    {
        /// <summary>
        /// The composite key on Recipient and ValidationType allows one row for each recipient and
        /// validation type. Validated, LastFail and RandomCode may be NULL.
        /// </summary>
        private static readonly string CreateRecipientValidationTable =

@"
IF OBJECT_ID('[dbo].[RecipientValidations]', 'U') IS NULL BEGIN

CREATE TABLE [dbo].[RecipientValidations](
	[Recipient] [nvarchar](255) NOT NULL,
	[ValidationType] [smallint] NOT NULL,
	[Validated] [datetime] NULL,
	[LastFail] [datetime] NULL,
	[RandomCode] [nvarchar](10) NULL,
    CONSTRAINT [PK_RecipientValidations] PRIMARY KEY CLUSTERED ([Recipient] ASC, [ValidationType] ASC)
        WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
        ON [PRIMARY]

END";

        /// <summary>
        /// IDUser may be NULL and refers to Users.ID with ON UPDATE CASCADE. With no ON DELETE
        /// clause, SQL Server refuses to delete a user that an event still refers to. The CHECK
        /// CONSTRAINT line keeps the key enabled.
        /// </summary>
        private static readonly string CreateUserActivityEventsTable =

@"
IF OBJECT_ID('[dbo].[UserActivityEvents]', 'U') IS NULL BEGIN

CREATE TABLE [dbo].[UserActivityEvents](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Timestamp] [datetime] NOT NULL,
	[IDUser] [int] NULL,
	[UserName] [nvarchar](255) NOT NULL,
	[UserGroup] [nvarchar](255) NOT NULL,
	[ActivityName] [nvarchar](255) NULL,
	[ActivityProperties] [ntext] NULL,
	[ActivityId] [uniqueidentifier] NULL,
    CONSTRAINT [PK_UserActivityEvents] PRIMARY KEY CLUSTERED ([Id] ASC) 
        WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
        ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]

ALTER TABLE [dbo].[UserActivityEvents] WITH CHECK ADD CONSTRAINT [FK_UserActivityEvents_Users] FOREIGN KEY([IDUser])
REFERENCES [dbo].[Users] ([ID]) 
ON UPDATE CASCADE

ALTER TABLE [dbo].[UserActivityEvents] CHECK CONSTRAINT [FK_UserActivityEvents_Users]

END";

        public SqlUpdate_8200_To_8340()
        {

        }

        public override bool Apply(SqlPersistenceManager manager)
        {
            var result = true;

            // Needs the Users table, because the script adds a foreign key to it.
            result &= DataHelper.ExecuteNonQueryWithTimeout(CreateUserActivityEventsTable);
            result &= DataHelper.ExecuteNonQueryWithTimeout(CreateRecipientValidationTable);
            // This is the same guarded statement as in SqlUpdate_7500_To_8200, so it adds the
            // column only where it is still missing.
            result &= DataHelper.ExecuteNonQueryWithTimeout(
@"IF COL_LENGTH('dbo.Resources', 'UserDefinedLowThreshold') IS NULL
BEGIN
    ALTER TABLE [Resources] ADD UserDefinedLowThreshold decimal(18,4)
END");

            return result;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(8, 2, 0, 0);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(8, 3, 4, 0);
            }
        }
    }
}
