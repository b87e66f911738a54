using App.Persistence;
using System;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Persistence.Sql.Updates.History
{
    internal class SqlUpdate_7400_To_7450 : SqlUpgradeStep
    {
        public SqlUpdate_7400_To_7450()
        {

        }

        public override bool Apply(SqlPersistenceManager manager)
        {
            var output = true;

            // COL_LENGTH is NULL only when the column is missing, so an existing UserDefinedColor
            // column is not touched.
            output &= DataHelper.ExecuteNonQueryWithTimeout(
@"IF COL_LENGTH('dbo.Resources', 'UserDefinedColor') IS NULL
BEGIN
    ALTER TABLE [Resources] ADD UserDefinedColor ntext
END");

            // Combined with &=, so this step still runs when the column statement fails.
            output &= CreateSequentialTableIfNeeded();

            return output;
        }

        public override Version FromVersion
        {
            get
            {
                return new Version(7, 4, 0, 0);
            }
        }

        public override Version ToVersion
        {
            get
            {
                return new Version(7, 4, 5, 0);
            }
        }

        /// <summary>
        /// Sends the create-table and create-index statements as one batch inside a single IF
        /// block, so the index is built only together with a new table. An existing SequentialData
        /// is left as it is, whatever its columns.
        /// </summary>
        private bool CreateSequentialTableIfNeeded()
        {
            var output = DataHelper.ExecuteNonQueryWithTimeout(
@"IF OBJECT_ID('[dbo].[SequentialData]', 'U') IS NULL BEGIN

CREATE TABLE [dbo].[SequentialData](
    [ID] [bigint] IDENTITY(1,1) NOT NULL,
    [Timestamp] [datetime] NOT NULL,
    [InterfaceID] [int] NOT NULL,
    [Address] [int] NOT NULL,
    [AddressHigh] [int] NOT NULL,
    [AddressLow] [int] NOT NULL,
    [ResourceId] [ntext] NOT NULL,
    [Name] [ntext] NOT NULL,
    [Value] [float] NULL,
    CONSTRAINT [PK_SequentialData] PRIMARY KEY CLUSTERED ([ID] ASC) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]

CREATE NONCLUSTERED INDEX [IDX_Timestamp] ON [dbo].[SequentialData] 
([Timestamp] ASC)
WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]

END");
            return output;
        }
    }
}
